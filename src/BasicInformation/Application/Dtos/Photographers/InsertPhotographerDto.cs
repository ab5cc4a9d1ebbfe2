/*
 * Carries a new photographer's full profile: identity, birth details, education and career
 * records, veteran details, contact data and work types. Validate collects every problem in one
 * pass, starting from OK and switching to BadRequest with a Persian message for each failed check.
 * First and last name are required. National code, mobile and landline are checked only when
 * present, and every other field, including the nested records, is accepted as given.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.Library.Tools.Tokens;
using Pelrovio.PS.Auto.Enumeration.Photographers;
using Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents;
using System.Net;
using System.Text.RegularExpressions;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Photographers
{
    public class InsertPhotographerDto
    {
        public Guid? ContactId { get; set; } = null;
        public string Code { get; set; } = string.Empty;
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public string? NationalCode { get; set; } = null;
        public string? FatherName { get; set; } = null;
        public string? BCCode { get; set; } = null;
        public DateTime? BirthDate { get; set; } = null;
        public string? BirthPlace { get; set; } = null;
        public string? Email { get; set; } = null;
        public List<InsertEducationRecordDto>? EducationRecords { get; set; } = null;
        public int? ArtLevel { get; set; } = null;
        public SacrificeEnum Sacrifice { get; set; }
        public int? VeteranPercentage { get; set; } = null;
        public int? DaysInFrontLine { get; set; } = null;
        /// <summary>
        /// The nested career records are not validated here, so InsertCareerRecordDto.Validate is
        /// not called for them.
        /// </summary>
        public List<InsertCareerRecordDto>? CareerRecords { get; set; } = null;
        public InsertCareerRecordDto? CurrentCareerRecord { get; set; } = null;
        public string? Address { get; set; } = null;
        public string? PostalCode { get; set; } = null;
        public string? TelNumber { get; set; } = null;
        public string? PhoneNumber { get; set; } = null;
        public List<WorksTypeEnum>? WorksTypes { get; set; } = null;
        public string? OtherWorkTypeDetail { get; set; } = null;
        public string? Description { get; set; } = null;
        /// <summary>
        /// Starts as null, so code that reads it must allow for no attachment.
        /// </summary>
        public InsertContentDto InsertContentDto { get; set; } = null;
        public bool? IsDead { get; set; } = null;
        public ResponseDto Validate()
        {
            ResponseDto result = new ResponseDto { HttpStatusCode = HttpStatusCode.OK };

            // For example, 09121234567 matches as 09, 12, 123, 4567, and +989121234567 matches
            // with +989 in front; each \W? allows one separator between the groups, and the
            // anchors let nothing stand around the number.
            Regex phoneRegex = new("^((0?9)|(\\+?989))\\d{2}\\W?\\d{3}\\W?\\d{4}$");
            // Anchored and digits only: a 0 followed by at least nine more digits. For example,
            // 02112345678 passes with ten digits after the 0, while 021-12345678 fails on the
            // dash.
            Regex telRegex = new Regex(@"^0[0-9]{2,}[0-9]{7,}$");

            // The two name checks are independent, so a profile missing both names gets two
            // messages.
            if (string.IsNullOrEmpty(FirstName))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("نام عکاس الزامی است");
            }
            if (string.IsNullOrEmpty(LastName))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("نام خانوادگی عکاس الزامی است");
            }

            // NationalCodeHelper decides whether the code is valid; a null or empty code skips the
            // check because the field is optional.
            if (!string.IsNullOrEmpty(NationalCode) && !NationalCodeHelper.NationalCodeIsValid(NationalCode))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("کد ملی عکاس معتبر نمی‌باشد");
            }

            if (!string.IsNullOrEmpty(PhoneNumber) && !phoneRegex.IsMatch(PhoneNumber))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("شماره تماس عکاس معتبر نمی‌باشد");
            }

            // Landline is optional, so the check runs only when TelNumber has content.
            if (!string.IsNullOrEmpty(TelNumber) && !telRegex.IsMatch(TelNumber))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("شماره ثابت عکاس معتبر نمی‌باشد");
            }

            return result;

        }
    }
}
