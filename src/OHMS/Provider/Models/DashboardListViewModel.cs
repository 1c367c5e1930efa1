/*
 * Carries one page of leave-request dashboard rows, the paging numbers, and the two filter
 * selections the list was queried with.
 */
using CYRODOR.OHMS.Domain.Entities;
using System;
using X.PagedList;
namespace OHMS.Provider.Models
{
    public class DashboardListViewModel
    {
        /// <summary>
        /// This is a string flag, not a bool, and it starts as "false".
        /// </summary>
        public string ModelError { get; set; } = "false";

        /// <summary>
        /// Both selectors default to "0" and their values to empty, so a fresh model binds without
        /// nulls.
        /// </summary>
        public DashboardListViewModel()
        {
            this.FilterBy = "0";
            this.FilterValue = String.Empty;
            this.RecordStatusFilterBy = "0";
            this.RecordStatusFilterValue = String.Empty;
        }
        public int? Page { get; set; }
        public PagingInfo PagingInfo { get; set; }
        public StaticPagedList<LRDashboardDetails> LeaveRequestList { get; set; }
        public int? TotalPages { get; set; }
        public int? CurrentPage { get; set; }
        public string FilterBy { get; set; }
        public string FilterValue { get; set; }
        public string RecordStatusFilterBy { get; set; }
        public string RecordStatusFilterValue { get; set; }
        public int PageSize { get; set; }
    }
}
