/*
 * Names one project by Id and the ProjectStatusEnum value to set on it.
 */
using Pelrovio.PS.Auto.Core.Enumeration.Projects;

namespace Pelrovio.PS.Auto.Core.Application.Dtos.Projects;

public class ChangeStatusDto
{
    public Guid Id { get; set; }
    public ProjectStatusEnum ProjectStatus { get; set; }
}
