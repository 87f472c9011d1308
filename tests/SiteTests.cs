using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace MvcApplication1.Tests
{
    // the jobs of shared/JOBS.md over HTTP, against the site that start.sh serves; each test has a session of its own
    public class SiteTests
    {
        readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri("http://localhost:8080/") };

        public SiteTests()
        {
            Admin();
        }

        void Admin()
        {
            Post("Home/validation", "username=admin&password=admin");
        }

        HttpResponseMessage Get(string url)
        {
            return client.GetAsync(url).Result;
        }

        HttpResponseMessage Post(string url, string form)
        {
            return client.PostAsync(url, new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
        }

        static string Text(HttpResponseMessage response)
        {
            return response.Content.ReadAsStringAsync().Result;
        }

        static string Location(HttpResponseMessage response)
        {
            return response.Headers.Location?.OriginalString;
        }

        static string NewName()
        {
            return "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        // an account made through the admin's create form, with the password pw, leaving the admin logged in; its user name
        string Create(int rid)
        {
            Admin();
            var name = NewName();
            Assert.Equal("/Admin/adminhomepage", Location(Post("Admin/confirmcreate", $"username={name}&password=pw&fname=Ann&lname=LEE&email=A@B.ORG&RID={rid}")));
            return name;
        }

        string Search(string name)
        {
            return Text(Post("Admin/searchconfirm", "username=" + name));
        }

        [Fact]
        public void Start_SendsAVisitorWithoutSessionToTheGuestPage()
        {
            Assert.Equal("/Guest/guest_index", Location(Get("")));
        }

        [Fact]
        public void GuestPage_ClearsTheSessionAndLinksToLoginAndPublicPages()
        {
            Assert.Equal("admin", Text(Post("Home/validation", "username=admin&password=admin")));
            var page = Text(Get("Guest/guest_index"));
            Assert.Contains("href=\"/Guest/Login\"", page);
            Assert.Contains("href=\"/Books/books\"", page);
            Assert.Equal("/Guest/guest_index", Location(Get("Admin/adminhomepage")));
        }

        [Fact]
        public void Login_AnswersTheRoleOrTheMessage()
        {
            Assert.Contains("/Home/validation", Text(Get("Guest/Login")));
            Assert.Contains("/Home/validation", Text(Get("Home/login")));
            Assert.Equal("Invalid Username or password.", Text(Post("Home/validation", "username=admin&password=wrong")));
            Assert.Equal("Invalid Username or password.", Text(Post("Home/validation", $"username={NewName()}&password=pw")));
            Assert.Equal("teacher", Text(Post("Home/validation", $"username={Create(2)}&password=pw")));
            Assert.Equal("student", Text(Post("Home/validation", $"username={Create(3)}&password=pw")));
        }

        [Fact]
        public void RoleGuards_ShowEachHomePageOnlyToItsRole()
        {
            Post("Home/validation", $"username={Create(3)}&password=pw");
            Assert.Equal(HttpStatusCode.OK, Get("Home/Index").StatusCode);
            Assert.Equal("/Guest/guest_index", Location(Get("Admin/adminhomepage")));
            Assert.Equal("/Guest/guest_index", Location(Get("Teacher")));
            Post("Home/validation", $"username={Create(2)}&password=pw");
            Assert.Contains("/Teacher/upload", Text(Get("Teacher")));
            Assert.Equal("/Guest/guest_index", Location(Get("Home/Index")));
            Post("Home/validation", "username=admin&password=admin");
            Assert.Contains("/Admin/viewaccount", Text(Get("Admin/adminhomepage")));
        }

        [Fact]
        public void CreateAccount_StoresNamesLowerCasedAndATeacherUnlessTeacherOrStudent()
        {
            Assert.Contains("/Admin/checkUserName", Text(Get("Admin")));
            var name = Create(1);
            Assert.Equal($"User1:  [{name}] <br/> First name:  [ann]  <br/>Last name:  [lee]  <br/>Email:  [a@b.org]<br/>  Role:  [teacher]", Search(name));
            Assert.Contains("Role:  [student]", Search(Create(3)));
        }

        [Fact]
        public void CreateAccount_SendsInvalidInputBackAndStoresNothing()
        {
            // an empty first name, a first name over 10 letters
            foreach (var fname in new[] { "", "Annabellina" })
            {
                var name = NewName();
                Assert.Equal("/Admin", Location(Post("Admin/confirmcreate", $"username={name}&password=pw&fname={fname}&lname=Lee&email=a@b.org&RID=3")));
                Assert.Equal("false", Text(Get("Admin/checkUserName?username=" + name)));
            }
        }

        [Fact]
        public void CheckUserName_AnswersWhetherTheNameIsTaken()
        {
            Assert.Equal("true", Text(Get("Admin/checkUserName?username=admin")));
            Assert.Equal("false", Text(Get("Admin/checkUserName?username=" + NewName())));
        }

        [Fact]
        public void DeleteAccount_RemovesAKnownNameAndSendsAnUnknownOneBack()
        {
            Assert.Contains("/Admin/confirmdelete", Text(Get("Admin/deleteaccount")));
            var name = Create(3);
            Get("Guest/guest_index");
            Assert.Equal("/Guest/guest_index", Location(Post("Admin/confirmdelete", "username=" + name)));
            Admin();
            Assert.Equal("/Admin/adminhomepage", Location(Post("Admin/confirmdelete", "username=" + name)));
            Assert.Equal("/Admin/deleteaccount", Location(Post("Admin/confirmdelete", "username=" + name)));
        }

        [Fact]
        public void SearchAccount_ShowsTheUserOrRecordNotFound()
        {
            Assert.Contains("/Admin/searchconfirm", Text(Get("Admin/searchaccount")));
            Assert.Contains("Role:  [admin]", Search("admin"));
            Assert.Equal("[Record not Found]", Search(NewName()));
            var name = NewName();
            Post("Admin/confirmcreate", $"username={name}&password=pw&fname=a<1&lname=Lee&email=a@b.org&RID=3");
            Assert.Contains("First name:  [a&lt;1]", Search(name));
        }

        [Fact]
        public void UpdateAccount_StoresTheNewValuesLowerCased()
        {
            var name = Create(3);
            var id = Regex.Match(Text(Get("Admin/updateaccount")), "/Admin/updateconfirm/(\\d+)\">" + name).Groups[1].Value;
            Assert.Contains($"value=\"{name}\"", Text(Get("Admin/updateconfirm/" + id)));
            var form = $"username={name}&password=pw&fname=BOB&lname=Ray&email=X@Y.ORG&role=teacher";
            Assert.Equal("/Admin/updateaccount", Location(Post("Admin/updatefinal/" + id, form)));
            Assert.Equal($"User1:  [{name}] <br/> First name:  [bob]  <br/>Last name:  [ray]  <br/>Email:  [x@y.org]<br/>  Role:  [teacher]", Search(name));
            // a form without a role makes the account a teacher
            Post("Admin/updatefinal/" + id, form.Replace("role=teacher", "role=student"));
            Assert.Equal("/Admin/updateaccount", Location(Post("Admin/updatefinal/" + id, form.Replace("&role=teacher", ""))));
            Assert.Contains("Role:  [teacher]", Search(name));
        }

        [Fact]
        public void ViewAccounts_ListsEveryAccountWithItsFields()
        {
            var name = Create(3);
            var page = Text(Get("Admin/viewaccount"));
            Assert.Contains($"<td>{name}</td><td>pw</td><td>ann</td><td>lee</td><td>a@b.org</td><td>3</td>", page);
            Assert.Contains("<td>admin</td>", page);
        }

        [Fact]
        public void TeacherUpload_SavesEachFileUnderFilesForATeacherOnly()
        {
            var names = new[] { NewName() + ".txt", NewName() + ".txt" };
            Func<HttpResponseMessage> upload = () =>
            {
                var form = new MultipartFormDataContent();
                foreach (var name in names)
                {
                    form.Add(new StringContent(name), "files", name);
                }
                return client.PostAsync("Teacher/upload", form).Result;
            };
            Assert.Equal("/Guest/guest_index", Location(upload()));
            Assert.Equal(HttpStatusCode.NotFound, Get("Files/" + names[0]).StatusCode);
            Post("Home/validation", $"username={Create(2)}&password=pw");
            Assert.Equal("/Teacher", Location(upload()));
            foreach (var name in names)
            {
                Assert.Equal(name, Text(Get("Files/" + name)));
            }
        }

        [Fact]
        public void InformationPages_Render()
        {
            foreach (var page in new[] { "Home/learnCourse", "Home/contacts", "Home/courses", "Home/quiz", "Home/teachers", "Home/courses1",
                "Books/books", "Courses2/courses1", "Lectures/lectures", "TeacherPages/pages", "index/Index" })
            {
                Assert.Equal(HttpStatusCode.OK, Get(page).StatusCode);
            }
        }
    }
}
