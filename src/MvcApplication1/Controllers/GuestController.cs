using System.Web;
using System.Web.Mvc;

namespace MvcApplication1.Controllers
{
    /// <summary>
    /// Entry point for visitors with no login.
    /// </summary>
    public class GuestController : Controller
    {
        // Guest index, will call logout function
        // since guest means nobody is using that computer to login

        public ActionResult guest_Index()
        {
            if (Session["user"] != null)
            {
                // Clearing "user" logs out whoever was signed in, so every role check fails until
                // the next login.
                Session["user"] = null;
            }
        
            return View();
        }
        public ActionResult Login()
        {
            return View();
        }

    }
}
