// Stand-in for the X.PagedList library, which the package registry here does not serve: only the
// StaticPagedList<T> members that the portal calls, an already-paged subset with its paging numbers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace X.PagedList
{
    public class StaticPagedList<T> : IEnumerable<T>
    {
        private readonly List<T> _subset;

        public StaticPagedList(IEnumerable<T> subset, int pageNumber, int pageSize, int totalItemCount)
        {
            _subset = subset?.ToList() ?? new List<T>();
            PageNumber = pageNumber;
            PageSize = pageSize;
            TotalItemCount = totalItemCount;
            PageCount = pageSize > 0 ? (int)Math.Ceiling(totalItemCount / (double)pageSize) : 0;
        }

        public int PageNumber { get; }
        public int PageSize { get; }
        public int TotalItemCount { get; }
        public int PageCount { get; }

        public IEnumerator<T> GetEnumerator() => _subset.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
