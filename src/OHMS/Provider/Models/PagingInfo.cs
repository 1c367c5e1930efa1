/*
 * Paging figures for a list: the current page, its size, and the totals.
 */
namespace OHMS.Provider.Models
{
    public class PagingInfo
    {
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public int TotalCount { get; set; }
        public int TotalPages { get; set; }
    }
}
