/*
 * Carries a new keeping location's title.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Locations
{
    public class InsertKeepingLocationDto
    {
        public string Title { get; set; } = string.Empty;
    }
}
