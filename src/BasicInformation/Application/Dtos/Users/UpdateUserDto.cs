/*
 * Carries the editable fields of an existing user, picked by Id, and validates them. Unlike
 * creation, every check here is skipped for an empty value, so a blank name or phone number
 * passes, and values are tested without trimming. Each failing check sets BadRequest and appends a
 * Persian message, and every check always runs.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents;
using System.Net;
using System.Text.RegularExpressions;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Users
{
    public class UpdateUserDto
    {
        public Guid Id { get; set; }
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public string NationalCode { get; set; } = string.Empty;
        public string PhoneNumber { get; set; } = string.Empty;
        public Guid? LastRoleId { get; set; }
        /// <summary>
        /// Defaults to an empty list, so callers can add role ids to it without a null check.
        /// </summary>
        public List<Guid> RoleIds { get; set; } = new List<Guid>();
        public InsertContentDto InsertContentDto { get; set; }
        public ResponseDto Validate()
        {
            ResponseDto result = new ResponseDto { HttpStatusCode = HttpStatusCode.OK };

            // The class also contains \s, so an untrimmed name with leading or trailing spaces
            // still matches.
            Regex personNameRegex = new("^[ آابپتثجچحخدذرزژسشصضطظعغفقکگلمنوهیئ\\s]+$");
            // This is the same anchored pattern used on insert; for example, 0912-123-4567 passes,
            // with one separator between each group, and nothing may stand around the number.
            Regex phoneNumberRegex = new("^((0?9)|(\\+?989))\\d{2}\\W?\\d{3}\\W?\\d{4}$");

            if (!string.IsNullOrEmpty(FirstName) && !personNameRegex.IsMatch(FirstName))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("نام باید فقط شامل حروف فارسی باشد");
            }

            if (!string.IsNullOrEmpty(LastName) && !personNameRegex.IsMatch(LastName))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("نام خانوادگی باید فقط شامل حروف فارسی باشد");
            }

            if (!string.IsNullOrEmpty(PhoneNumber) && !phoneNumberRegex.IsMatch(PhoneNumber))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("شماره موبایل وارد شده معتبر نمی‌باشد");
            }

            return result;
        }
    }
}
