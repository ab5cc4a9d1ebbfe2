/*
 * Carries the edited profile of an existing photographer, picked by Id, with the same fields as on
 * insert. Validate runs the same kinds of checks: required first and last names, plus optional
 * national code, mobile and landline. It adds a Persian message for each failure and sets
 * BadRequest, and every check runs before it returns.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.Library.Tools.Tokens;
using Pelrovio.PS.Auto.Enumeration.Photographers;
using Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents;
using System.Text.RegularExpressions;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Photographers
{
    public class UpdatePhotographerDto
    {
        public Guid? ContactId { get; set; }
        public Guid Id { get; set; }
        public string Code { get; set; } = string.Empty;
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public string? NationalCode { get; set; }
        public string? FatherName { get; set; }
        public string? BCCode { get; set; }
        public DateTime? BirthDate { get; set; }
        public string? BirthPlace { get; set; }
        public string? Email { get; set; }
        /// <summary>
        /// Education and career entries reuse the insert record types, but their own Validate
        /// methods are not called from here.
        /// </summary>
        public List<InsertEducationRecordDto>? EducationRecords { get; set; }
        public int? ArtLevel { get; set; }
        public SacrificeEnum Sacrifice { get; set; }
        public int? VeteranPercentage { get; set; }
        public int? DaysInFrontLine { get; set; }
        public List<InsertCareerRecordDto>? CareerRecords { get; set; }
        public InsertCareerRecordDto? CurrentCareerRecord { get; set; }
        public string? Address { get; set; }
        public string? PostalCode { get; set; }
        public string? TelNumber { get; set; }
        public string? PhoneNumber { get; set; }
        public List<WorksTypeEnum>? WorksTypes { get; set; }

        public string? OtherWorkTypeDetail { get; set; }
        public string? Description { get; set; }
        /// <summary>
        /// Starts as null, so code that reads it must allow for no attachment.
        /// </summary>
        public InsertContentDto InsertContentDto { get; set; } = null;
        public bool? IsDead { get; set; }
        public ResponseDto Validate()
        {
            ResponseDto result = new ResponseDto { HttpStatusCode = System.Net.HttpStatusCode.OK };
            // For example, 09121234567 matches as 09, 12, 123, 4567; each \W? allows one
            // separator, such as 0912-123-4567, and the anchors let nothing stand around it.
            Regex phoneRegex = new("^((0?9)|(\\+?989))\\d{2}\\W?\\d{3}\\W?\\d{4}$");
            // Anchored: a 0, two or three digits, a dash, then exactly eight digits. For example,
            // 021-12345678 and 0311-12345678 pass, while 02112345678 fails without the dash.
            Regex telRegex = new Regex(@"^0\d{2,3}-\d{8}$");

            if (string.IsNullOrEmpty(FirstName))
            {
                result.HttpStatusCode = System.Net.HttpStatusCode.BadRequest;
                result.Messages.Add("نام عکاس الزامی است");
            }
            if (string.IsNullOrEmpty(LastName))
            {
                result.HttpStatusCode = System.Net.HttpStatusCode.BadRequest;
                result.Messages.Add("نام خانوادگی عکاس الزامی است");
            }

            // NationalCodeHelper decides whether the code is valid; a null or empty code skips the
            // check.
            if (!string.IsNullOrEmpty(NationalCode) && !NationalCodeHelper.NationalCodeIsValid(NationalCode))
            {
                result.HttpStatusCode = System.Net.HttpStatusCode.BadRequest;
                result.Messages.Add("کد ملی عکاس معتبر نمی‌باشد");
            }

            if (!string.IsNullOrEmpty(PhoneNumber) && !phoneRegex.IsMatch(PhoneNumber))
            {
                result.HttpStatusCode = System.Net.HttpStatusCode.BadRequest;
                result.Messages.Add("شماره تماس عکاس معتبر نمی‌باشد");
            }

            // TelNumber is optional, so only a non-empty value is matched.
            if (!string.IsNullOrEmpty(TelNumber) && !telRegex.IsMatch(TelNumber))
            {
                result.HttpStatusCode = System.Net.HttpStatusCode.BadRequest;
                result.Messages.Add("شماره ثابت عکاس معتبر نمی‌باشد");
            }

            return result;

        }
    }
}
