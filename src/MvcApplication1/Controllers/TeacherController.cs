/*
 * Serves the teacher page and accepts file uploads, both only for a session whose user is
 * "teacher"; anyone else goes to the guest page. Uploaded files are written under ~/Files by their
 * bare file name.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using MvcApplication1.Models;

namespace MvcApplication1.Controllers
{
    public class TeacherController : Controller
    {

        CRCDBEntities1 db = new CRCDBEntities1();

        //
        // GET: /Teacher/

        public ActionResult Index()
        {
            if (Session["user"] != null && Session["user"].Equals("teacher"))
            {
                return View();
            }
            else
            {
                return RedirectToAction("guest_index", "Guest");
            }
        }

        [HttpPost]
        public ActionResult upload()
        {
            if (Session["user"] == null || !Session["user"].Equals("teacher"))
            {
                return RedirectToAction("guest_index", "Guest");
            }
            try
            {
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    HttpPostedFileBase file = Request.Files[i];
                    // Path.GetFileName drops any client-side folders, so "C:\docs\a.pdf" is saved
                    // as ~/Files/a.pdf, and a later file with the same name replaces it.
                    file.SaveAs(Server.MapPath("~/Files/" + Path.GetFileName(file.FileName)));
                }
            }
            catch
            {
                RedirectToAction("index");
            }


            return RedirectToAction("index");
        }

       

    }
}
