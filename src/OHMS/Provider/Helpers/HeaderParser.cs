using System.Linq;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using OHMS.Provider.Models;

namespace OHMS.Provider.Helpers
{
    public static class HeaderParser
    {
        /// <summary>
        /// Reads the paging that a list sends as JSON in its X-Pagination header; without that
        /// header every number is zero.
        /// </summary>
        public static PagingInfo FindAndParsePagingInfo(HttpResponseHeaders headers)
        {
            if (headers.TryGetValues("X-Pagination", out var values))
            {
                return JsonConvert.DeserializeObject<PagingInfo>(values.First()) ?? new PagingInfo();
            }
            return new PagingInfo();
        }
    }
}
