/*
 * Returns the default courses1 view for any request, with no session check.
 */
using System.Web;
using System.Web.Mvc;

namespace MvcApplication1.Controllers
{
    public class Courses2Controller : Controller
    {
        //
        // GET: /Courses2/

        public ActionResult courses1()
        {
            return View();
        }

    }
}
