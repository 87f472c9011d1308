/*
 * Returns the default books view for any request, with no session check.
 */
using System.Web;
using System.Web.Mvc;

namespace MvcApplication1.Controllers
{
    public class BooksController : Controller
    {
        //
        // GET: /Books/

        public ActionResult books()
        {
            return View();
        }

    }
}
