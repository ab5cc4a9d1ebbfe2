/*
 * Read-side view of a photographer returned to callers. It has the same profile fields as the
 * insert and update inputs, plus the stored Id, photo, linked contact, audit times and the
 * inserting user. Education and career entries use the stored record types, not the insert types,
 * and it carries no validation.
 */
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.CareerRecords;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Contacts;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.EducationRecords;
using Pelrovio.PS.Auto.Enumeration.Photographers;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Photographers
{
    public class PhotographerDto
    {
        /// <summary>
        /// Holds the linked contact itself beside its ContactId; both are nullable.
        /// </summary>
        public ContactDto? contact { get; set; }
        public Guid? ContactId { get; set; }
        public Guid Id { get; set; }
        public string Code { get; set; } = string.Empty;
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public string? NationalCode { get; set; }
        public bool? IsDead { get; set; }
        public string? Photo { get; set; }
        public string? FatherName { get; set; }
        public string? BCCode { get; set; }
        public DateTime? BirthDate { get; set; }
        public string? BirthPlace { get; set; }
        public string? Email { get; set; }
        public List<EducationRecordDto>? EducationRecords { get; set; }
        public int? ArtLevel { get; set; }
        public SacrificeEnum Sacrifice { get; set; }
        public int? VeteranPercentage { get; set; }
        public int? DaysInFrontLine { get; set; }
        public List<CareerRecordDto>? CareerRecords { get; set; }
        /// <summary>
        /// The current job is kept apart from the CareerRecords list.
        /// </summary>
        public CareerRecordDto? CurrentCareerRecord { get; set; }
        public string? Address { get; set; }
        public string? PostalCode { get; set; }
        public string? TelNumber { get; set; }
        public string? PhoneNumber { get; set; }
        public List<WorksTypeEnum>? WorksTypes { get; set; }
        public string? OtherWorkTypeDetail { get; set; }
        public string? Description { get; set; }
        public DateTime InsertTime { get; set; }
        public DateTime? LastUpdateTime { get; set; }
        public Guid InsertUserId { get; set; }
    }
}
