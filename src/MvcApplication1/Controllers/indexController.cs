/*
 * Returns the default Index view for any request, with no session check.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace MvcApplication1.Controllers
{
    public class indexController : Controller
    {
        //
        // GET: /index/

        public ActionResult Index()
        {
            return View();
        }

    }
}
