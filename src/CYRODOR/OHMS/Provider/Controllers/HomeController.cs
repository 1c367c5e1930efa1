/*
 * Serves the signed-in provider's dashboard of leave requests and the shared error page. The list
 * is fetched from ApiMethods using the user name, and the filter, page size and sort are echoed
 * back so the view can keep them.
 */
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using OHMS.Provider.Interface;
using OHMS.Provider.Models;

namespace CYRODOR.OHMS.Provider.Controllers
{
    public class HomeController : BaseController
    {
        private readonly ApiMethods _api;

        public HomeController(ApiMethods api)
        {
            _api = api;
        }

        /// <summary>
        /// The signed-in provider's leave requests, filtered, sorted and paged as the query asks.
        /// </summary>
        public async Task<IActionResult> Index(DashboardListViewModel filter, string sort)
        {
            // A page size of zero or less falls back to PageInfo.DefaultPageSize.
            var pageSize = filter.PageSize > 0 ? filter.PageSize : PageInfo.DefaultPageSize;
            // An empty or non-numeric status filter leaves recordStatus at 0.
            int.TryParse(filter.RecordStatusFilterBy, out var recordStatus);
            var model = await _api.GetHCPLeaveRequestAsync(User.Identity.Name, sort, filter.FilterBy, filter.FilterValue, filter.Page ?? 1, pageSize, recordStatus);
            model.FilterBy = filter.FilterBy;
            model.FilterValue = filter.FilterValue;
            model.RecordStatusFilterBy = filter.RecordStatusFilterBy;
            model.PageSize = pageSize;
            // A missing list flags an error for the view rather than throwing.
            if (model.LeaveRequestList == null)
            {
                model.ModelError = "true";
            }
            ViewBag.Sort = sort;
            ViewBag.Statuses = await _api.GetStatusAsync();
            return View(model);
        }

        [ResponseCache(Duration = 0, Location = ResponseCacheLocation.None, NoStore = true)]
        public IActionResult Error()
        {
            // Falls back to the request's trace identifier when no Activity is running.
            return View(new ErrorViewModel { RequestId = Activity.Current?.Id ?? HttpContext.TraceIdentifier });
        }
    }
}
