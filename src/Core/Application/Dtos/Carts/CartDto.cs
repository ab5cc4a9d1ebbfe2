/*
 * The works held in a selection cart, starting as an empty list.
 */
using Pelrovio.PS.Auto.Core.Application.Dtos.Works;

namespace Pelrovio.PS.Auto.Core.Application.Dtos.Carts;

public class CartDto
{
    public List<WorkDto> Works { get; set; } = new List<WorkDto>();
}
