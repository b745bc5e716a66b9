/*
 * Works out how many pages a result count needs, rounding up.
 */
namespace MelroBex.Helpers
{
    public static class PagingHelper
    {
        public static int defaultPageSize = 20;
        public static int GetPagesCount(int totalResults, int? pageSize = null )
        {
            if (pageSize is null or 0)
                pageSize = defaultPageSize;

            // A null or zero size falls back to defaultPageSize. For example, 45 results at size
            // 20 leave a remainder of 5, giving 2 + 1 = 3 pages.
            var remaining = totalResults % pageSize;

            if (remaining != 0)
                return (totalResults / pageSize.Value) + 1;

            return totalResults / pageSize.Value;
        }
    }
}
