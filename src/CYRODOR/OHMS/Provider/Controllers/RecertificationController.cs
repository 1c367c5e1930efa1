/*
 * Lists, filters, pages and answers the provider's recertification requests. The filter (as JSON)
 * and the page size are kept in session, and List reads them back on every request. Search must
 * therefore store them before the list is built, and Reset clears them. Sort and Navigate return
 * only the list partial, for in-page updates, while Index and Search render the full page with the
 * status dropdown. Respond loads one request with its leave details and lookup lists, and its POST
 * sends only the provider's answers back.
 */
using System.Linq;
using System.Threading.Tasks;
using CYRODOR.OHMS.Domain.DTO;
using CYRODOR.OHMS.Domain.Entities;
using CYRODOR.OHMS.Provider.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using OHMS.Provider.Interface;
using OHMS.Provider.Models;

namespace CYRODOR.OHMS.Provider.Controllers
{
    /// <summary>
    /// The provider's recertification requests. The filter and page size chosen with Show stay in
    /// the session, so that the list's sort and page links keep them.
    /// </summary>
    public class RecertificationController : BaseController
    {
        private const string FilterKey = "RecertificationFilter";
        private const string PageSizeKey = "RecertificationPageSize";
        private readonly ApiMethods _api;

        public RecertificationController(ApiMethods api)
        {
            _api = api;
        }

        public Task<IActionResult> Index()
        {
            return ShowIndex();
        }

        public Task<IActionResult> Search(RecertificationListViewModel search)
        {
            // Stored before ShowIndex runs, because List reads the filter from session rather than
            // from this argument.
            HttpContext.Session.SetString(FilterKey, JsonConvert.SerializeObject(search.Filter));
            HttpContext.Session.SetInt32(PageSizeKey, search.PageInfo.PageSize);
            return ShowIndex();
        }

        public IActionResult Reset()
        {
            HttpContext.Session.Remove(FilterKey);
            HttpContext.Session.Remove(PageSizeKey);
            return RedirectToAction(nameof(Index));
        }

        public async Task<IActionResult> Sort(string sortColumn, string sortOrder)
        {
            // A new sort always starts again on page 1.
            return PartialView("_RecertificationList", await List(1, sortColumn, sortOrder));
        }

        public async Task<IActionResult> Navigate(int pageIndex, string sortColumn, string sortOrder)
        {
            return PartialView("_RecertificationList", await List(pageIndex, sortColumn, sortOrder));
        }

        public async Task<IActionResult> Respond(int id)
        {
            var request = await _api.GetRecertificationByIdAsync(id);
            // A leave request that cannot be found leaves Lr null and gives empty employee
            // details.
            var leave = (await _api.GetLeaveRequestDetailsAsync(request.LeaveId))?.LeaveRequest;
            return View(new FMLDetailsViewModel
            {
                RecertificationId = request.Id,
                LeaveId = request.LeaveId,
                Lr = leave,
                EmpDetails = (leave == null ? null : await _api.GetEmployeeDetailAsync(leave.EIN)) ?? new EmployeeDetail(),
                LReasonLst = (await _api.GetLeaveReasonsAsync()).ToList(),
                RelationLst = (await _api.GetRelationsAsync()).ToList(),
                StatusList = (await _api.GetStatusAsync()).ToList(),
                DenialList = (await _api.GetDenialAsync()).ToList(),
                EpisodicFrequencyCount = request.EpisodicFrequencyCount,
                EpisodicWeekOrMonth = request.EpisodicWeekOrMonth,
                DurationFlareupsCount = request.DurationFlareupsCount,
                DurationDaysOrHours = request.DurationDaysOrHours,
                ProviderRemarks = request.ProviderRemarks,
                CurrentFrequency = request.CurrentFrequency,
                CurrentDuration = request.CurrentDuration,
                ActualFrequency = request.ActualFrequency,
                ActualDuration = request.ActualDuration,
                EmployerName = request.EmployerName,
                HRRemarks = request.HRRemarks
            });
        }

        [HttpPost]
        public async Task<IActionResult> Respond(FMLDetailsViewModel model)
        {
            // Only the provider's answers and the submit flag go back; the HR and current/actual
            // fields shown on the form are not sent.
            var updated = await _api.UpdateRecertificationRequestAsync(new UpdateRecertificationDTO
            {
                Id = model.RecertificationId,
                EpisodicFrequencyCount = model.EpisodicFrequencyCount,
                EpisodicWeekOrMonth = model.EpisodicWeekOrMonth,
                DurationFlareupsCount = model.DurationFlareupsCount,
                DurationDaysOrHours = model.DurationDaysOrHours,
                ProviderRemarks = model.ProviderRemarks,
                IsSubmit = model.IsSubmit
            }, User.Identity.Name);
            // Any result other than true counts as failure.
            TempData["CreateRecertMsg"] = updated != true ? "The recertification request could not be updated, please try again."
                : model.IsSubmit ? "The recertification request has been submitted." : "The recertification request has been saved.";
            return RedirectToAction(nameof(Index));
        }

        private async Task<IActionResult> ShowIndex()
        {
            var model = await List(1, null, null);
            model.Statuses = await _api.GetRecertificationStatusesAsync();
            // "All" is prepended with value "0", so it comes first and stands for no status
            // filter.
            model.HCPsStatuses = model.Statuses.Select(s => new DropDownModel { Text = s.Name, Value = s.Id.ToString() })
                .Prepend(new DropDownModel { Text = "All", Value = "0" }).ToList();
            return View("Index", model);
        }

        private async Task<RecertificationListViewModel> List(int pageIndex, string sortColumn, string sortOrder)
        {
            // With no stored filter, "{}" deserialises to a default RecertificationFilter, which
            // gives an unfiltered list.
            var filter = JsonConvert.DeserializeObject<RecertificationFilter>(HttpContext.Session.GetString(FilterKey) ?? "{}");
            // The page size comes from session, or PageInfo.DefaultPageSize when none was stored.
            var pageInfo = new PageInfo { PageIndex = pageIndex, PageSize = HttpContext.Session.GetInt32(PageSizeKey) ?? PageInfo.DefaultPageSize };
            return await _api.GetHCPRecertificationAsync(filter, pageInfo, sortColumn, sortOrder, User.Identity.Name);
        }
    }
}
