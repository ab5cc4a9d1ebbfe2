/*
 * A search filter for projects by an optional Title only.
 */
namespace Pelrovio.PS.Auto.Core.Application.Dtos.Projects;

public class ProjectSearchDto
{
    public string? Title { get; set; }
}
