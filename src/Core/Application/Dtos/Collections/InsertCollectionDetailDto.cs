/*
 * Input for one detail row of a collection. It has the same fields as CollectionDetailDto without
 * Id and InsertTime, and the counts are nullable so they can stay unset.
 */
using Pelrovio.PS.Auto.Core.Enumeration.Works;

namespace Pelrovio.PS.Auto.Core.Application.Dtos.Collections;

public class InsertCollectionDetailDto
{
    public string? FromFile { get; set; }
    public string? ToFile { get; set; }
    public int? NegativeCount { get; set; }
    public int? FrameCount { get; set; }
    public string? ArchiveFromFile { get; set; }
    public string? ArchiveToFile { get; set; }
    public int? ArchiveNegativeCount { get; set; }
    public int? ArchiveFrameCount { get; set; }
    public MaterialTypeEnum MaterialType { get; set; }
}
