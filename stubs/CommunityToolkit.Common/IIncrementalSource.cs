// Stand-in for CommunityToolkit.Common's IIncrementalSource<T>: a source that hands out one page of items at a time.
namespace CommunityToolkit.Common.Collections;

public interface IIncrementalSource<T>
{
    Task<IEnumerable<T>> GetPagedItemsAsync(int pageIndex, int pageSize, CancellationToken cancellationToken = default);
}
