/*
 * Holds one page of recertification rows together with option lists, the current filter and paging
 * values; Filter and PageInfo start with defaults, while the page and lists stay null until
 * assigned.
 */
using System.Collections.Generic;
using CYRODOR.OHMS.Domain.DTO;
using CYRODOR.OHMS.Domain.Entities;
using X.PagedList;


namespace OHMS.Provider.Models
{
    public class RecertificationListViewModel
    {    
        /// <summary>
        /// StaticPagedList wraps one already fetched page together with its page number, size and
        /// total count.
        /// </summary>
        public StaticPagedList<ViewRecertificationDTO> Requests { get; set; }
        public List<RecertificationStatus> Statuses { get; set; }    
        public List<DropDownModel> HCPsStatuses { get; set; }    
        public List<vDept> Departments { get; set; }
        public RecertificationFilter Filter { get; set; } = new RecertificationFilter();
        public PageInfo PageInfo {get;set;} = new PageInfo();
    }

    public class RecertificationFilter
    {
        public int StatusId { get; set; }
        public int DepartmentId { get; set; }
        public string FilterBy { get; set; } = string.Empty;
        public string FilterValue { get; set; } = string.Empty;
    }

    public class PageInfo
    {
        public const int DefaultPageSize = 10;
        /// <summary>
        /// Pages are counted from 1, not 0.
        /// </summary>
        public int PageIndex {get;set;} = 1;
        public int PageSize {get;set;} = DefaultPageSize; 
        public int TotalCount {get;set;} = 0;
    }
}
