/*
 * Read-side view of a province; nothing reads its fields yet.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Locations
{
    public class ProvinceDto
    {
    }
}
