/*
 * Read-side view of an organization with its stored Id, audit times, work count, linked contacts
 * and change tracks. Parent is itself an OrganizationDto, so a chain of parents nests inside one
 * object. Parent is virtual, so a subclass can override it.
 */
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Contacts;
using Pelrovio.PS.Auto.Entities.Organizations;
using Pelrovio.PS.Auto.Enumeration.Photographers;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Organizations
{
    public class OrganizationDto
    {
        public Guid Id { get; set; }
        public string Title { get; set; } = string.Empty;
        public string Code { get; set; } = string.Empty;
        public string? Description { get; set; } = null;
        public string? Website { get; set; } = null;
        public string? TelNumber { get; set; } = null;
        public string? Email { get; set; } = null;
        public string? Address { get; set; } = null;
        public string? PostalCode { get; set; } = null;
        public string? FaxNumber { get; set; } = null;
        public int WorkCount { get; set; }
        public List<WorksTypeEnum>? WorksTypes { get; set; } = null;
        public string? OtherWorksType { get; set; } = null;
        public DateTime InsertTime { get; set; }
        public DateTime? LastUpdateTime { get; set; }
        /// <summary>
        /// ParentId may be set while Parent is null, since nothing here fills one from the other.
        /// </summary>
        public Guid? ParentId { get; set; } = null;
        public virtual OrganizationDto? Parent { get; set; }
        public List<ContactDto>? Contacts { get; set; }
        /// <summary>
        /// Holds the OrganizationChangeTrack entity type directly, not a DTO.
        /// </summary>
        public List<OrganizationChangeTrack>? OrganizationChangeTracks { get; set; }
    }
}
