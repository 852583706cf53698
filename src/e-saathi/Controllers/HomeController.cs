/*
 * Serves the MVC home page by returning the default Index view.
 */
using System.Web.Mvc;

namespace e_saathi.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
