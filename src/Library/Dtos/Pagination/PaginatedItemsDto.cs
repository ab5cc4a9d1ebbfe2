/*
 * One page of items with the request's PageIndex and PageSize; Count is the number of all
 * matches before paging.
 */
using Pelrovio.Library.Dtos.Response;

namespace Pelrovio.Library.Dtos.Pagination;

public class PaginatedItemsDto<T> : ResponseDto
{
    public int PageIndex { get; set; }
    public int PageSize { get; set; }
    public int Count { get; set; }
    public List<T> Items { get; set; } = new List<T>();
}
