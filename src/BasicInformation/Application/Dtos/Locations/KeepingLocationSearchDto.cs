/*
 * Keeping location filter by an optional title.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Locations
{
    public class KeepingLocationSearchDto
    {
        public string? Title { get; set; }
    }
}
