/*
 * A search filter for collections by code and by owner or photographer, using either their id or
 * their full name. All fields are optional.
 */
namespace Pelrovio.PS.Auto.Core.Application.Dtos.Collections;

public class CollectionSearchDto
{
    public string? Code { get; set; }
    public Guid? OwnerId { get; set; }
    public string? OwnerFullName { get; set; }
    public Guid? PhotographerId { get; set; }
    public string? PhotographerFullName { get; set; }
}
