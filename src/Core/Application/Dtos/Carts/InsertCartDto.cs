/*
 * The ids of works to add to a selection cart, starting as an empty list.
 */
namespace Pelrovio.PS.Auto.Core.Application.Dtos.Carts;

public class InsertCartDto
{
    public List<Guid> WorkIds { get; set; } = new List<Guid>();
}
