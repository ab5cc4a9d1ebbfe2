/*
 * Carries a new organization with its contact details, work types, optional parent and linked
 * contact ids. Validate gathers every problem at once: title and code must not be null, empty or
 * whitespace-only, and an e-mail is format-checked only when it has content. Each failure sets
 * BadRequest and adds a Persian message.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Enumeration.Photographers;
using System.Net;
using System.Text.RegularExpressions;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Organizations
{
    public class InsertOrganizationDto
    {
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
        public List<Guid>? ContactIds { get; set; } = null;
        public ResponseDto Validate()
        {
            ResponseDto result = new ResponseDto { HttpStatusCode = HttpStatusCode.OK };

            // Anchored: a local part of word characters, dots or dashes, then @, then one or more
            // labels each ending in a dot, then a final label of two to four word characters, so a
            // domain whose last label has five letters fails.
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
            // IsNullOrWhiteSpace lets a null, empty or blank e-mail skip the check, since the
            // field is optional.
            if (!string.IsNullOrWhiteSpace(Email) && !emailRegex.IsMatch(Email))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("ایمیل سازمان معتبر نمی‌باشد");
            }
            return result;
        }
    }
}
