/*
 * Carries the edited data of an existing organization, picked by Id, and validates it with the
 * same rules as creation. Title and code must have non-whitespace content, and an e-mail, when
 * given, must match the pattern. Every check runs, and each failure sets BadRequest and adds a
 * Persian message.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Enumeration.Photographers;
using System.Net;
using System.Text.RegularExpressions;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Organizations
{
    public class UpdateOrganizationDto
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
        public List<WorksTypeEnum>? WorksTypes { get; set; } = null;
        public string? OtherWorksType { get; set; } = null;
        public Guid? ParentId { get; set; } = null;
        /// <summary>
        /// ContactIds has no initializer, so it is null unless the caller sends a list.
        /// </summary>
        public List<Guid>? ContactIds { get; set; }
        public ResponseDto Validate()
        {
            ResponseDto result = new ResponseDto { HttpStatusCode = HttpStatusCode.OK };

            // Same pattern as on insert: the text must end in a label of two to four word
            // characters after the last dot.
            Regex emailRegex = new("^[\\w-\\.]+@([\\w-]+\\.)+[\\w-]{2,4}$");

            if (string.IsNullOrWhiteSpace(Title))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("نام سازمان اجباری است");
            }
            if (string.IsNullOrWhiteSpace(Code))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("کد سازمان اجباری است");
            }
            // A null, empty or blank e-mail skips the check, since the field is optional.
            if (!string.IsNullOrWhiteSpace(Email) && !emailRegex.IsMatch(Email))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("ایمیل سازمان معتبر نمی‌باشد");
            }
            return result;
        }
    }
}
