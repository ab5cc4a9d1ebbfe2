/*
 * A work as returned to callers. It has the editable fields of UpdateWorkDto plus who inserted it
 * and when, the owner and photographer names, the whole collection, its files and the projects it
 * belongs to.
 */
using Pelrovio.PS.Auto.Core.Application.Dtos.Collections;
using Pelrovio.PS.Auto.Core.Application.Dtos.Projects;
using Pelrovio.PS.Auto.Core.Enumeration.Works;

namespace Pelrovio.PS.Auto.Core.Application.Dtos.Works;

public class WorkDto
{
    public Guid Id { get; set; }
    public string Code { get; set; } = string.Empty;
    public Guid InsertUserId { get; set; }
    public WorkShareLevel WorkShareLevel { get; set; }
    public WorkStatus WorkStatus { get; set; }
    public string? Subject { get; set; }
    public string OwnerFullName { get; set; } = string.Empty;
    public string PhotographerFullName { get; set; } = string.Empty;
    public string? PublicFigure { get; set; }
    public string? Location { get; set; }
    public string? Description { get; set; }
    public DateTime? PictureDate { get; set; }
    public DateTime? SecondPictureDate { get; set; }
    public DateEnum? Date { get; set; }
    public string? FileNumber { get; set; }
    public string? FrameNumber { get; set; }
    public string? Binder { get; set; }
    public DateTime InsertTime { get; set; }
    public Guid CollectionId { get; set; }
    /// <summary>
    /// Collection and Projects start as empty objects, but URLs is left null until it is assigned,
    /// so check URLs before iterating it.
    /// </summary>
    public CollectionDto Collection { get; set; } = new CollectionDto();
    public List<URLDto>? URLs { get; set; }
    public List<ProjectDto> Projects { get; set; } = new List<ProjectDto>();
}
