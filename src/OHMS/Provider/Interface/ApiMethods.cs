/*
 * Wraps calls from the provider site to a backend web API through one HttpClient, and every method
 * follows the same path. It builds a relative path and query string, percent-encodes caller text
 * through Escape, sends the request and deserializes the JSON body with Newtonsoft into entities,
 * DTOs or view models. A non-success status never raises an exception here. Reading methods fall
 * back to null, an empty sequence, a new empty object, an empty string or false. Posting methods
 * hand back the raw response. The paged list calls take the total count from response headers and
 * wrap the items in StaticPagedList for rendering.
 */
using X.PagedList;
using CYRODOR.OHMS.Domain.Entities;
using CYRODOR.OHMS.Domain.DTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using OHMS.Provider.Models;
using OHMS.Provider.Helpers;
using System.Net.Http;
using System.Text;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;

namespace OHMS.Provider.Interface
{
    public class ApiMethods
    {
        /// <summary>
        /// Shared by all methods of an instance, and the relative paths below depend on the base
        /// address set on this client.
        /// </summary>
        private readonly HttpClient _client;

        public ApiMethods(IHttpClient httpClient)
        {
            _client = httpClient.GetClient();
        }

        /// <summary>
        /// Converts any value to text and percent-encodes it for a path segment or query value, so
        /// "a&amp;b" becomes "a%26b" and cannot split the query string. A null or empty value
        /// becomes an empty string, giving for example "&amp;sort=" with nothing after it.
        /// </summary>
        private static string Escape(object value)
        {
            var text = Convert.ToString(value);
            return string.IsNullOrEmpty(text) ? string.Empty : Uri.EscapeDataString(text);
        }

        public async Task<IEnumerable<SelectListItem>> GetStatesAsync()
        {
            List<string> states = null;
            using (var response = await _client.GetAsync("common/States"))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    states = JsonConvert.DeserializeObject<List<string>>(res);
                }
            }

            // A failed call returns null here, unlike most list methods in this class, which fall
            // back to an empty sequence.
            if (states == null)
            {
                return null;
            }
            // Each state string becomes both the visible text and the posted value of its dropdown
            // item.
            return states.Select(x => new SelectListItem { Text = x.ToString(), Value = x.ToString() });
        }
        //HealthCareProvider demographic details
        public async Task<CYRODOR.OHMS.Domain.Entities.Provider> GetProviderDemographicsAsync(string userName)
        {
            CYRODOR.OHMS.Domain.Entities.Provider objProvider = null;
            // The user name is escaped as a single path segment, so a "/" inside it cannot change
            // the route.
            using (var response = await _client.GetAsync("Provider/hcpdemographics/" + Escape(userName)))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    objProvider = JsonConvert.DeserializeObject<CYRODOR.OHMS.Domain.Entities.Provider>(res);

                }
            }
            return objProvider;
        }

        public async Task<string> CheckLicenceExistsAsync(string licence, string state)
        {
            // The body is returned as raw text and is not interpreted here, and an empty string
            // means the call failed.
            var providerLicenseResp = "";
            using (var response = await _client.GetAsync("ProviderRegistration/providerLicense?providerLicense=" + Escape(licence) + "&providerLicenseState=" + Escape(state)))
            {
                if (response.IsSuccessStatusCode)
                {
                    providerLicenseResp = await response.Content.ReadAsStringAsync();
                }
            }
            return providerLicenseResp;
        }

        public async Task<DashboardListViewModel> GetHCPLeaveRequestAsync(string userName, string sort, string filteredBy, string filteredValue, int? pageNumber, int? pgSize, int recordStatus)
        {
            // Returned with PagingInfo and LeaveRequestList left unset when the call fails.
            var model = new DashboardListViewModel();

            // The text filters and sort are escaped. A null pageNumber or pgSize concatenates as
            // empty text, producing "&page=&pagesize=". recordStatus is always sent as a number.
            using var res = await _client.GetAsync("Provider/providerleaverequest?hcpLoginName=" + Escape(userName) + "&sort=" + Escape(sort) + "&page=" + pageNumber + "&pagesize=" + pgSize + "&filterName=" + Escape(filteredBy) + "&filterValue=" + Escape(filteredValue) + "&recordStatus=" + recordStatus);
            if (res.IsSuccessStatusCode)
            {
                var response = await res.Content.ReadAsStringAsync();
                // Paging data is read from the response headers, not from the body, and the paged
                // list trusts those header values for current page, size and total instead of
                // counting the items.
                var pagingInfo = HeaderParser.FindAndParsePagingInfo(res.Headers);
                var items = JsonConvert.DeserializeObject<IEnumerable<LRDashboardDetails>>(response);
                var paginatedList = new StaticPagedList<LRDashboardDetails>(items, pagingInfo.CurrentPage, pagingInfo.PageSize, pagingInfo.TotalCount);
                model.PagingInfo = pagingInfo;
                model.LeaveRequestList = paginatedList;
            }
            return model;
        }

        public async Task<RecertificationListViewModel> GetHCPRecertificationAsync(RecertificationFilter filter, PageInfo pageInfo, string sortColumn, string sortOrder, string userId)
        {
            var vm = new RecertificationListViewModel
            {
                Filter = filter,
                PageInfo = pageInfo
            };
            // Filter and sort values are escaped, including StatusId through its text form, while
            // PageSize and PageIndex are inserted as numbers.
            var query = $"filterBy={Escape(filter.FilterBy)}&filterValue={Escape(filter.FilterValue)}&statusId={Escape(filter.StatusId)}"
                + $"&pageSize={pageInfo.PageSize}&pageIndex={pageInfo.PageIndex}"
                + $"&sortColumn={Escape(sortColumn)}&sortOrder={Escape(sortOrder)}";

            // Keeps only the part after the first backslash, so "abc\xyz" becomes "xyz". With no
            // backslash IndexOf returns -1, the start becomes 0 and the whole name is kept. A null
            // or blank id is passed through unchanged.
            var user = string.IsNullOrWhiteSpace(userId)
                ? userId
                : userId.Substring(userId.IndexOf("\\") + 1, userId.Length - (userId.IndexOf("\\") + 1));

            using var request = new HttpRequestMessage(HttpMethod.Get, "recertification/providerrequests?" + query);
            // The trimmed user name travels in the X-UserId header rather than in the query
            // string.
            request.Headers.Add("X-UserId", user);

            using var response = await _client.SendAsync(request);
            if (response.IsSuccessStatusCode)
            {
                var res = await response.Content.ReadAsStringAsync();
                // A JSON null body becomes an empty sequence, so the count fallback and the paged
                // list below still work.
                var requests = JsonConvert.DeserializeObject<IEnumerable<ViewRecertificationDTO>>(res)
                    ?? Enumerable.Empty<ViewRecertificationDTO>();

                // X-Pagination is read as a plain integer total. If the header is missing or its
                // first value does not parse, the total falls back to the number of items
                // returned; for example, 7 items on this page give a total of 7.
                if (!response.Headers.TryGetValues("X-Pagination", out IEnumerable<string> totalCountValues)
                    || !int.TryParse(totalCountValues.FirstOrDefault(), out int totalCount))
                {
                    totalCount = requests.Count();
                }

                // vm.PageInfo is the same object as pageInfo, so this assignment also sets the
                // pageInfo.TotalCount passed to StaticPagedList on the next line, and it updates
                // the caller's object too.
                vm.PageInfo.TotalCount = totalCount;
                vm.Requests = new StaticPagedList<ViewRecertificationDTO>(requests, pageInfo.PageIndex, pageInfo.PageSize, pageInfo.TotalCount);
            }
            return vm;
        }

        public async Task<bool?> UpdateRecertificationRequestAsync(UpdateRecertificationDTO updateRequest, string userId)
        {
            var content = JsonConvert.SerializeObject(updateRequest);
            var httpContent = new StringContent(content, Encoding.UTF8, "application/json");
            // The id is taken from the DTO itself and placed in the route, and the whole DTO is
            // sent as the JSON body.
            using var request = new HttpRequestMessage(HttpMethod.Put, $"recertification/request/{updateRequest.Id}") { Content = httpContent };
            // userId goes into the header exactly as given, without the backslash trimming used
            // for the recertification list.
            request.Headers.Add("X-UserId", userId);

            using var response = await _client.SendAsync(request);

            // Always true or false, never null, decided only by the status code.
            return response.IsSuccessStatusCode;
        }

        public async Task<List<RecertificationStatus>> GetRecertificationStatusesAsync()
        {
            List<RecertificationStatus> requests = null;
            using (var response = await _client.GetAsync("Recertification/statuses"))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    requests = JsonConvert.DeserializeObject<List<RecertificationStatus>>(res);
                }
            }
            // Falls back to an empty list on failure or a JSON null body, so callers can enumerate
            // without checking.
            return requests ?? new List<RecertificationStatus>();
        }
        public async Task<RecertificationProviderDTO> GetRecertificationByIdAsync(int recertificationId)
        {
            RecertificationProviderDTO requests = null;
            using (var response = await _client.GetAsync($"recertification/recertificationProvider/{recertificationId}"))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    requests = JsonConvert.DeserializeObject<RecertificationProviderDTO>(res);
                }
            }
            // Falls back to a new empty DTO rather than null, so callers must inspect its fields
            // to tell a missing record from a real one.
            return requests ?? new RecertificationProviderDTO();
        }

        //Leave Reasons
        public async Task<IEnumerable<LeaveReason>> GetLeaveReasonsAsync()
        {
            IEnumerable<LeaveReason> leaveReason = null;
            using (var response = await _client.GetAsync("Application/leavereasons"))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    leaveReason = JsonConvert.DeserializeObject<List<LeaveReason>>(res);
                }
            }
            // Falls back to an empty sequence when the call fails or the body is JSON null.
            return leaveReason ?? Enumerable.Empty<LeaveReason>();
        }

        //Employee Relations
        public async Task<IEnumerable<Relation>> GetRelationsAsync()
        {
            IEnumerable<Relation> relation = null;
            using (var response = await _client.GetAsync("Application/relations"))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    relation = JsonConvert.DeserializeObject<List<Relation>>(res);
                }
            }
            return relation ?? Enumerable.Empty<Relation>();
        }

        //Case Status
        public async Task<IEnumerable<CaseStatus>> GetStatusAsync()
        {
            // Starts as an empty list so a failed call still reaches the filtering below.
            var statuslist = new List<CaseStatus>();

            using (var response = await _client.GetAsync("Admin/status"))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    statuslist = JsonConvert.DeserializeObject<List<CaseStatus>>(res);

                }
            }
            // Deserializing a JSON null body returns null, which would make RemoveAll throw, so an
            // empty list replaces it.
            if (statuslist == null)
            {
                statuslist = new List<CaseStatus>();
            }
            // Drops entries whose description is exactly "Legacy/Null", and any other spelling or
            // casing is kept.
            statuslist.RemoveAll(p => p.Description == "Legacy/Null");
            return statuslist;
        }

        //DenialReasons
        public async Task<IEnumerable<DenialReason>> GetDenialAsync()
        {
            IEnumerable<DenialReason> denial = null;
            using (var response = await _client.GetAsync("Admin/denial"))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    denial = JsonConvert.DeserializeObject<List<DenialReason>>(res);
                }
            }
            return denial ?? Enumerable.Empty<DenialReason>();
        }

        public async Task<CYRODOR.OHMS.Domain.Entities.Provider> ProviderDemographicsAsync(string userName)
        {
            CYRODOR.OHMS.Domain.Entities.Provider objProvider = null;
            // Same endpoint and handling as GetProviderDemographicsAsync, returning null when the
            // call fails.
            using (var response = await _client.GetAsync("Provider/hcpdemographics/" + Escape(userName)))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    objProvider = JsonConvert.DeserializeObject<CYRODOR.OHMS.Domain.Entities.Provider>(res);
                }
            }
            return objProvider;
        }

        //Provider's Request Details
        public async Task<CYRODOR.OHMS.Domain.Entities.Provider> GetProviderDetailAsync(int? providerid)
        {
            CYRODOR.OHMS.Domain.Entities.Provider provider =null;
            // A null providerid concatenates as empty text, leaving the path ending in
            // "providerdemographics/".
            using (var response = await _client.GetAsync("provider/providerdemographics/" + providerid))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    provider = JsonConvert.DeserializeObject<CYRODOR.OHMS.Domain.Entities.Provider>(res);
                }
            }
            return provider;
        }

        public async Task<ProviderAttachment> GetProviderLicenseAsync(int? providerId)
        {
            ProviderAttachment license = null;
            using (var response = await _client.GetAsync($"provider/providerattachments?providerID={providerId}"))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    // Only the first attachment is kept, so an empty list yields null, as does a
                    // failed call.
                    license = JsonConvert.DeserializeObject<IList<ProviderAttachment>>(res).FirstOrDefault();
                }
            }
            return license;
        }

        public async Task<bool> SaveProviderLicenseAsync(ProviderAttachment attachment)
        {
            var content = JsonConvert.SerializeObject(attachment);
            var httpContent = new StringContent(content, Encoding.UTF8, "application/json");
            // Returns true only for a success status, and the response is disposed here either
            // way.
            using (var response = await _client.PostAsync("provider/providerattachment", httpContent))
            {
                if (response.IsSuccessStatusCode)
                {
                    return true;
                }
            }
            return false;
        }

        public async Task<int?> GetProviderIdAsync(int leaveid)
        {
            // Returns the leave request's ProviderId, or null when the call fails, the body is
            // JSON null, or the request itself has no provider.
            using (var response = await _client.GetAsync("employee/leaverequest/" + leaveid))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    LeaveRequest lr = JsonConvert.DeserializeObject<LeaveRequest>(res);
                    if (lr != null)
                        return lr.ProviderId;
                }
            }
            return null;
        }
        //Employee Medical Fact Details
        public async Task<MedicalFactEmployee> GetEmployeeMedicalFactsAsync(int leaveid)
        {
            MedicalFactEmployee mfe = null;
            using (var response = await _client.GetAsync("provider/medicalfactemployee/" + leaveid))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    mfe = JsonConvert.DeserializeObject<MedicalFactEmployee>(res);

                }
            }
            return mfe;
        }

        public async Task<MedicalFactFamily> GetFamilyMedicalFactsAsync(int leaveid)
        {
            MedicalFactFamily mff = null;
            using (var response = await _client.GetAsync("Provider/medicalfactfamily/" + leaveid))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    mff = JsonConvert.DeserializeObject<MedicalFactFamily>(res);
                }
            }
            return mff;
        }

        public async Task<EmployeeDetail> GetEmployeeDetailAsync(int ein)
        {
            EmployeeDetail empDetail = null;
            using (var response = await _client.GetAsync("employee/employeedetails/" + ein))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    empDetail = JsonConvert.DeserializeObject<EmployeeDetail>(res);
                }
            }
            return empDetail;
        }

        public async Task<DateTime?> GetSubmitDateFromCaseHistoryAsync(int leaveid)
        {
            using (var response = await _client.GetAsync("provider/getHCPAssignedDate/" + leaveid))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    // Returns the CreatedDate of the case history entry sent by the backend, or
                    // null when the call fails or nothing is returned.
                    var data = JsonConvert.DeserializeObject<CaseHistory>(res);
                    if (data != null)
                    {
                        return data.CreatedDate;
                    }
                }
            }
            return null;
        }

        public async Task<FamilyLeaveRequest> GetAdditionalFamilyFieldsAsync(int leaveid)
        {
            LeaveRequestDetail leaveRequestDetails = null;
            // Never returns null, so a failed call yields a FamilyLeaveRequest with all care flags
            // false and the other fields at their defaults.
            FamilyLeaveRequest fml = new FamilyLeaveRequest();
            // Uses the same endpoint as GetLeaveRequestDetailsAsync but copies only the
            // family-care fields into a new object.
            using (var response = await _client.GetAsync("provider/hleaverequestdetails/" + leaveid))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    leaveRequestDetails = JsonConvert.DeserializeObject<LeaveRequestDetail>(res);
                }
            }
            if (leaveRequestDetails != null)
            {
                var lr = leaveRequestDetails.LeaveRequest;
                // Nullable care flags collapse to false, so a flag the backend left unset reads
                // the same as an explicit false.
                fml.IsCareBasicMedical = lr.IsCareBasicMedical ?? false;
                fml.IsCareTransportation = lr.IsCareTransportation ?? false;
                fml.IsCarePhysical = lr.IsCarePhysical ?? false;
                fml.IsCarePsychological = lr.IsCarePsychological ?? false;
                fml.IsCareOther = lr.IsCareOther ?? false;
                fml.CareOtherDescription = lr.CareOtherDescription;
                fml.LeaveEstimateForCare = lr.LeaveEstimateForCare;
                fml.ReducedWorkEstimateFromDate = lr.ReducedWorkEstimateFromDate;
                fml.ReducedWorkEstimateToDate = lr.ReducedWorkEstimateToDate;
                fml.ReducedWorkEstimateHours = lr.ReducedWorkEstimateHours;
                fml.ReducedWorkEstimateWeek = lr.ReducedWorkEstimateWeek;
                fml.ReasonImpactDate = lr.Reason_ImpactDate;
            }
            return fml;
        }

     
        //Leave Request Details
        public async Task<LeaveRequestDetail> GetLeaveRequestDetailsAsync(int leaveid)
        {
            LeaveRequestDetail leaveRequestDetails = null;
            using (var response = await _client.GetAsync("provider/hleaverequestdetails/" + leaveid))
            {
                if (response.IsSuccessStatusCode)
                {
                    var res = await response.Content.ReadAsStringAsync();
                    leaveRequestDetails = JsonConvert.DeserializeObject<LeaveRequestDetail>(res);

                }
            }
            return leaveRequestDetails;
        }
        
        //Register a new HCP
        public async Task<HttpResponseMessage> PostRegistrationAsync(CYRODOR.OHMS.Domain.Entities.Provider provider)
        {
            // The response is returned undisposed, so the caller owns it and must check its status
            // and dispose it.
            var content = JsonConvert.SerializeObject(provider);
            var httpContent = new StringContent(content, Encoding.UTF8, "application/json");
            return await _client.PostAsync("ProviderRegistration/providerregistration", httpContent);
        }

        //Save/Post Employee Medical Fact Details
        public async Task<HttpResponseMessage> PostEmployeeMedicalFactAsync(MedicalFactEmployee DomainMFE)
        {
            var content = JsonConvert.SerializeObject(DomainMFE);
            var httpContent = new StringContent(content, Encoding.UTF8, "application/json");
            // As with registration, the caller receives the undisposed response and decides what a
            // failed status means.
            return await _client.PostAsync("provider/medicalFactemployee", httpContent);
        }

        //Save/Post Family Medical Fact Details
        public async Task<HttpResponseMessage> PostFamilyMedicalFactAsync(MedicalFactFamily DomainMFF)
        {
            var content = JsonConvert.SerializeObject(DomainMFF);
            var httpContent = new StringContent(content, Encoding.UTF8, "application/json");
            // The family medical facts are posted the same way, and the response is handed to the
            // caller undisposed.
            return await _client.PostAsync("provider/medicalFactfamily", httpContent);
        }
    }
}
