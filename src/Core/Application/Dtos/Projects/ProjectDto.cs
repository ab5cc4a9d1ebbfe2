/*
 * A project as returned to callers: its title and notes, a RoleId with a ReferralDescription, a
 * WorkStatus, and its works. WorkCount is a separate number and is not computed from Works, so the
 * two can differ if only one is filled.
 */
using Pelrovio.PS.Auto.Core.Application.Dtos.Works;
using Pelrovio.PS.Auto.Core.Enumeration.Works;

namespace Pelrovio.PS.Auto.Core.Application.Dtos.Projects;

public class ProjectDto
{
    public Guid Id { get; set; }
    public string Title { get; set; } = string.Empty;
    public string? Description { get; set; }
    public string? ReferralDescription { get; set; }
    public int WorkCount { get; set; }
    public Guid RoleId { get; set; }
    public WorkStatus WorkStatus { get; set; }
    public Guid InsertUserId { get; set; }
    public DateTime InsertTime { get; set; }
    public List<WorkDto> Works { get; set; } = new List<WorkDto>();
}
