/*
 * Audited snapshot of an organization's fields, linking to the organization and its parent as DTOs
 * and holding its contacts.
 */
using Pelrovio.Library.Attributes;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Contacts;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Organizations;
using Pelrovio.PS.Auto.Enumeration.Photographers;

namespace Pelrovio.PS.Auto.Entities.Organizations;

[Auditable]
public class OrganizationChangeTrack
{
    public Guid Id { get; set; }
    /// <summary>
    /// Title and Code are required members, so every object initializer must set both or the code
    /// does not compile.
    /// </summary>
    public required string Title { get; set; }
    public required string Code { get; set; }
    public string? Description { get; set; }
    public string? Website { get; set; }
    public string? TelNumber { get; set; }
    public string? Email { get; set; }
    public string? Address { get; set; }
    public string? PostalCode { get; set; }
    public string? FaxNumber { get; set; }
    public int WorkCount { get; set; }
    public List<WorksTypeEnum>? WorksTypes { get; set; }
    public string? OtherWorksType { get; set; }
    /// <summary>
    /// Has no setter and no initializer, so no code that uses this class can assign it. It holds
    /// default(DateTime) unless something writes its backing field directly.
    /// </summary>
    public DateTime InsertTime { get; }
    public Guid? ParentId { get; set; }
    public virtual OrganizationDto? Parent { get; set; }
    public virtual ICollection<ContactDto> Contacts { get; set; }
    public virtual OrganizationDto? Organization { get; set; }
}
