/*
 * A page request: PageIndex counts from 0, and a PageSize of 0 or less asks for every match.
 * Search holds the filter, and the two-argument form adds the sort order.
 */
namespace Pelrovio.Library.Dtos.Pagination;

public class PaginationRequestDto<TSearch>
{
    public int PageIndex { get; set; }
    public int PageSize { get; set; }
    public TSearch? Search { get; set; }
}

public class PaginationRequestDto<TSearch, TSort> : PaginationRequestDto<TSearch>
{
    public TSort Sort { get; set; } = default!;
}
