/*
 * Read-side view of a place where works are kept, shown by its title.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Locations
{
    public class KeepingLocationDto
    {
        public Guid Id { get; set; }
        public string Title { get; set; } = string.Empty;
    }
}
