/*
 * Applies HandleErrorAttribute globally, so unhandled MVC action exceptions render the Error view.
 */
using System.Web.Mvc;

namespace e_saathi
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
