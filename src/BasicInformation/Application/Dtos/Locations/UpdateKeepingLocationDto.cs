/*
 * Carries the edited title of an existing keeping location, picked by Id.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Locations
{
    public class UpdateKeepingLocationDto
    {
        public Guid Id { get; set; }
        public string Title { get; set; } = string.Empty;
    }
}
