using MvcApplication1.Models;
using System;
using System.Web;
using System.Web.Mvc;

namespace MvcApplication1.Controllers
{
    /// <summary>
    /// Student pages and the login handler.
    /// </summary>
    public class HomeController : Controller
    {
        // the general repostitory
        IAccountRepository repository;
        CRCDBEntities db = new CRCDBEntities();

        //
        // GET: / Home page,  check if for authentication
        // 
        //
        //if they are authorized, they go to page
        //  if not, they go to login page
        //

        public HomeController(IAccountRepository acc)
        { 
            repository = acc;
        }
        public ActionResult Index()
        {
            // Only a "student" session gets the home page. Admins and teachers go to the guest
            // page, which logs them out.
            if (Session["user"] != null && Session["user"].Equals("student"))
            {
                return View();
            }
            else
            {
                return RedirectToAction("guest_index", "Guest");
            }
        }

        // This function verifies the data for the student login
        // if the data is correct it adds it into the session


        [HttpPost]
        public string validation()
        {
            string username = Request["username"];
            string pass = Request["password"];

            // The result is the role name ("admin", "teacher" or "student") on success and the
            // error message otherwise.
            string t = repository.validate(username, pass);

            // The result is stored even on failure. The message matches no role, so every role
            // check still fails. The same text is returned as the response body.
            Session["user"] = t;

            return t;


        }



        //
        // GET: /learnCourse/

        public ActionResult learnCourse()
        {
            return View();
        }


        //
        // GET: /Contacts/

        public ActionResult contacts()
        {
            return View();
        }


        //
        // GET: /Courses/

        public ActionResult courses()
        {
            return View();
        }


        //
        // GET: /Quiz/

        public ActionResult quiz()
        {
            return View();
        }


        // 
        // GET: /Teachers/

        public ActionResult teachers()
        {
            return View();
        }

        public ActionResult login()
        {
            return View();
        }

        public ActionResult courses1()
        {

            return View();
        }

        
    }
}
