/*
 * Serves the admin pages that create, delete, search, list and update user accounts. Every action
 * first passes through OnActionExecuting, which sends any session whose user value is not "admin"
 * to the guest page, so the value stored at login gates the whole controller. The account work
 * goes to the repository injected by Ninject, and form values are read from Request by name.
 */
using System.Web;
using System.Web.Mvc;
using MvcApplication1.Models;

namespace MvcApplication1.Controllers
{
    public class AdminController : Controller
    {
        IAccountRepository repository;
        CRCDBEntities db = new CRCDBEntities();

        public AdminController(IAccountRepository ar)
        {
            repository = ar;
        }

        // every admin action is for the admin alone, anyone else goes to the guest page
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // Setting filterContext.Result stops the action from running, so a session holding
            // "teacher", or no user at all, is redirected before confirmdelete runs.
            if (Session["user"] == null || !Session["user"].Equals("admin"))
            {
                filterContext.Result = RedirectToAction("guest_index", "Guest");
            }
        }
   
        public JsonResult checkUserName()
        {
            string username = Request["username"];
            // The repository answers true only when exactly one stored user has this name; no
            // match, several matches or an error all give false.
            bool status = repository.checkUsername(username);   
            return Json(status,JsonRequestBehavior.AllowGet);
        }        
        public ActionResult adminhomepage()
        {
            if (Session["user"] != null && Session["user"].Equals("admin"))
            {
                return View();
            }
            else
            {
                return RedirectToAction("guest_index", "Guest");
            }
        }
        public ActionResult  Index()
        {
            return View();
        }

        [HttpPost]
        public ActionResult confirmcreate(User u1)
        {
            if (ModelState.IsValid)
            {
                repository.create_Account(u1.username, u1.password, u1.fname, u1.lname, u1.email, u1.RID);
                return RedirectToAction("adminhomepage");
            }
            // An invalid model redirects to index and keeps neither the entered values nor the
            // errors.
            return RedirectToAction("index");
        }

        public ActionResult deleteaccount()
        {
            return View();
        }

        [HttpPost]
        public ActionResult confirmdelete()
        {
            string username = Request["username"];
            bool status = repository.delete_Account(username);
            if (status)
            {
                return RedirectToAction("adminhomepage");
            }
            else
            {
                // A false result covers both an unknown username and a failed delete.
                return RedirectToAction("deleteaccount");
            }
        }

        public ActionResult searchaccount()
        {
            return View();
        }

        [HttpPost]
        public string searchconfirm()
        {
            string username = Request["username"];
            string display = repository.search_Account(username);
            // Returned as raw text. The repository HTML-encodes the user fields and joins them
            // with br tags, or returns "[Record not Found]".
            return display;
        }


        public ActionResult updateaccount()
        {

            return View(repository.return_List());
        }

        public ActionResult updateconfirm(int id)
        {
            User x = repository.update_Confirm(id);
            return View(x);
        }

        public ActionResult updatefinal(int id)
        {
            User u1 = new User();



            // A missing role becomes an empty string so ToLower cannot fail. "teacher" maps to 2
            // and "student" to 3; anything else, "admin" included, falls back to 2.
            string role = Request["role"] ?? "";
            if (role.ToLower().Equals("teacher"))
            {
                u1.RID = 2;
            }
            else if (role.ToLower().Equals("student"))
            {
                u1.RID = 3;
            }
            else
            {
                u1.RID = 2;
            }
            u1.Id = id;
            u1.username = Request["username"];
            u1.password = Request["password"];
            u1.fname = Request["fname"];
            u1.lname = Request["lname"];
            u1.email = Request["email"];
           
            repository.update_Account(u1);
            return RedirectToAction("updateaccount");
        }

        public ActionResult viewaccount()
        {
            return View(repository.return_List());
        }
    }
}
