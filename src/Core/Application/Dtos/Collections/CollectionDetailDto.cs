/*
 * One stored row of a collection's negatives for one material type. It holds a file range with its
 * negative and frame counts, and a parallel set of archive fields.
 */
using Pelrovio.PS.Auto.Core.Enumeration.Works;

namespace Pelrovio.PS.Auto.Core.Application.Dtos.Collections;

public class CollectionDetailDto
{
    public Guid Id { get; set; }
    public string? FromFile { get; set; }
    public string? ToFile { get; set; }
    public int? NegativeCount { get; set; }
    public int? FrameCount { get; set; }
    public string? ArchiveFromFile { get; set; }
    public string? ArchiveToFile { get; set; }
    public int? ArchiveNegativeCount { get; set; }
    public int? ArchiveFrameCount { get; set; }
    public MaterialTypeEnum MaterialType { get; set; }
    public DateTime InsertTime { get; set; }
}
