/*
 * A collection as returned to callers. The owner, photographer, keeping place and inserting user
 * each appear as a name alongside their id, and the collection's detail rows are included.
 */
namespace Pelrovio.PS.Auto.Core.Application.Dtos.Collections;

public class CollectionDto
{
    public Guid Id { get; set; }
    public string Code { get; set; } = string.Empty;
    public string? Description { get; set; }
    /// <summary>
    /// Starts as an empty list, so it is not null unless something assigns null.
    /// </summary>
    public List<CollectionDetailDto> CollectionDetails { get; set; } = new List<CollectionDetailDto>();
    public bool PhotographerISOwner { get; set; }
    public Guid? OwnerId { get; set; }
    public string OwnerFullName { get; set; } = string.Empty;
    public Guid PhotographerId { get; set; }
    public string PhotographerFullName { get; set; } = string.Empty;
    public Guid KeepingLocationId { get; set; }
    public string? KeepingLocationTitle { get; set; }
    public Guid? InsertUserId { get; set; }
    public string? InsertUserFullName { get; set; }
    public DateTime InsertTime { get; set; }
}
