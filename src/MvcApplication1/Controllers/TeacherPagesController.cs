/*
 * Returns the default pages view for any request, with no session check.
 */
using System.Web;
using System.Web.Mvc;

namespace MvcApplication1.Controllers
{
    public class TeacherPagesController : Controller
    {
        //
        // GET: /TeacherPages/

        public ActionResult pages()
        {
            return View();
        }

    }
}
