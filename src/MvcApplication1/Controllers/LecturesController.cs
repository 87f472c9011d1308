/*
 * Returns the default lectures view for any request, with no session check.
 */
using System.Web;
using System.Web.Mvc;

namespace MvcApplication1.Controllers
{
    public class LecturesController : Controller
    {
        //
        // GET: /Lectures/

        public ActionResult lectures()
        {
            return View();
        }

    }
}
