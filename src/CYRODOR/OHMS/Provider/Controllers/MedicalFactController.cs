/*
 * Loads and saves the medical certification forms for one leave request. Each GET maps the
 * back-end record into a form model and calls Show, which adds the employee, the provider and the
 * submit date. Each POST validates, stamps the route id, posts the mapped record and redirects
 * back to the same form with a status message. The family form goes through the same Show because
 * FamilyMedicalFact derives from EmployeeMedicalFact.
 */
using System.Net.Http;
using System.Threading.Tasks;
using AutoMapper;
using CYRODOR.OHMS.Domain.Entities;
using Microsoft.AspNetCore.Mvc;
using OHMS.Provider.Interface;
using OHMS.Provider.Models;

namespace CYRODOR.OHMS.Provider.Controllers
{
    /// <summary>
    /// The medical certification of one leave request: the employee's own condition, or the
    /// family member's that the employee cares for.
    /// </summary>
    public class MedicalFactController : BaseController
    {
        private readonly ApiMethods _api;
        private readonly IMapper _mapper;

        public MedicalFactController(ApiMethods api, IMapper mapper)
        {
            _api = api;
            _mapper = mapper;
        }

        public async Task<IActionResult> Employee(int id)
        {
            // When the mapping yields null, for example because no certification exists yet, the
            // provider gets an empty form.
            var model = _mapper.Map<EmployeeMedicalFact>(await _api.GetEmployeeMedicalFactsAsync(id)) ?? new EmployeeMedicalFact();
            return await Show(model, id);
        }

        [HttpPost]
        public async Task<IActionResult> Employee(int id, EmployeeMedicalFact model)
        {
            if (!ModelState.IsValid)
            {
                return await Show(model, id);
            }
            // The route id overrides any LeaveId posted with the form.
            model.LeaveId = id;
            using (var response = await _api.PostEmployeeMedicalFactAsync(_mapper.Map<MedicalFactEmployee>(model)))
            {
                return Saved(response, model.IsSubmit, nameof(Employee), id);
            }
        }

        public async Task<IActionResult> Family(int id)
        {
            var model = _mapper.Map<FamilyMedicalFact>(await _api.GetFamilyMedicalFactsAsync(id)) ?? new FamilyMedicalFact();
            return await Show(model, id);
        }

        [HttpPost]
        public async Task<IActionResult> Family(int id, FamilyMedicalFact model)
        {
            if (!ModelState.IsValid)
            {
                return await Show(model, id);
            }
            model.LeaveId = id;
            using (var response = await _api.PostFamilyMedicalFactAsync(_mapper.Map<MedicalFactFamily>(model)))
            {
                return Saved(response, model.IsSubmit, nameof(Family), id);
            }
        }

        /// <summary>
        /// Shows the form with what it holds beside the facts: the employee, the provider and the
        /// date the request reached the provider, and for a family member the care asked for.
        /// </summary>
        private async Task<IActionResult> Show(EmployeeMedicalFact model, int id)
        {
            model.LeaveId = id;
            // Only the family form needs the extra family fields of the leave request.
            if (model is FamilyMedicalFact family)
            {
                family.FamilyLR = await _api.GetAdditionalFamilyFieldsAsync(id);
            }
            var details = await _api.GetLeaveRequestDetailsAsync(id);
            if (details?.LeaveRequest != null)
            {
                // A failed lookup keeps whatever employee details the model already holds instead
                // of overwriting them with null.
                model.EmpDetails = await _api.GetEmployeeDetailAsync(details.LeaveRequest.EIN) ?? model.EmpDetails;
            }
            // The provider is found through the leave request, so the form shows the provider
            // linked to that request.
            model.ProvDetails = await _api.GetProviderDetailAsync(await _api.GetProviderIdAsync(id)) ?? model.ProvDetails;
            model.SubmitDate = await _api.GetSubmitDateFromCaseHistoryAsync(id);
            return View("MedicalFact", model);
        }

        private IActionResult Saved(HttpResponseMessage response, bool isSubmit, string action, int id)
        {
            // Failure is tested first, so a failed submit reports failure rather than success. The
            // redirect makes a browser refresh reload the form instead of posting it again.
            TempData["Message"] = !response.IsSuccessStatusCode ? "The certification could not be saved, please try again."
                : isSubmit ? "The certification has been submitted." : "The certification has been saved.";
            return RedirectToAction(action, new { id });
        }
    }
}
