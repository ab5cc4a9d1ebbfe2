/*
 * Carries the fields for creating a user and checks them before use. Validate starts from an OK
 * response and runs every check without returning early, so one call collects all problems. Each
 * failing check sets BadRequest and appends its own Persian message. First and last names are
 * trimmed and must be non-empty and Persian-only, the user name must be 3 to 20 English letters or
 * digits, and a phone number is checked only when present.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents;
using System.Net;
using System.Text.RegularExpressions;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Users
{
    public class InsertUserDto
    {
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public string NationalCode { get; set; } = string.Empty;
        public string UserName { get; set; } = string.Empty;
        public bool PasswordChangeRequired { get; set; }
        public string? PhoneNumber { get; set; }
        public InsertContentDto InsertContentDto { get; set; }
        public ResponseDto Validate()
        {
            ResponseDto result = new ResponseDto { HttpStatusCode = HttpStatusCode.OK };

            // Anchored at both ends, with at least one character required, so the whole trimmed
            // name must be Persian letters or whitespace; a single Latin letter or digit fails it.
            Regex personNameRegex = new("^[ آابپتثجچحخدذرزژسشصضطظعغفقکگلمنوهیئ\\s]+$");
            // Anchored, so "ab" fails as too short and "user_1" fails on the underscore.
            Regex userNameRegex = new("^[a-zA-Z0-9]{3,20}$");
            // For example, 09121234567 matches as 09, 12, 123, 4567, and +989121234567 matches
            // with +989 in front; each \W? allows one separator, such as a dash, between the
            // groups, and the anchors let nothing stand around the number.
            Regex phoneNumberRegex = new("^((0?9)|(\\+?989))\\d{2}\\W?\\d{3}\\W?\\d{4}$");

            if (string.IsNullOrEmpty(FirstName.Trim()))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("نام نباید خالی باشد");
            }
            // The emptiness test comes first so that an empty name gets only the "must not be
            // empty" message and not the format message as well.
            if (!string.IsNullOrEmpty(FirstName.Trim()) && !personNameRegex.IsMatch(FirstName.Trim()))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("نام باید فقط شامل حروف فارسی باشد");
            }

            if (string.IsNullOrEmpty(LastName.Trim()))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("نام خانوادگی نباید خالی باشد");
            }
            if (!string.IsNullOrEmpty(LastName.Trim()) && !personNameRegex.IsMatch(LastName.Trim()))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("نام خانوادگی باید فقط شامل حروف فارسی باشد");
            }

            if (string.IsNullOrEmpty(UserName.Trim()))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("نام کاربری نباید خالی باشد");
            }
            if (!string.IsNullOrEmpty(UserName) && !userNameRegex.IsMatch(UserName.Trim()))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("نام کاربری باید فقط شامل حروف انگلیسی و یا عدد باشد");
            }

            // A null PhoneNumber gives null through ?. and a whitespace-only one trims to empty,
            // so both skip the check.
            if (!string.IsNullOrEmpty(PhoneNumber?.Trim()) && !phoneNumberRegex.IsMatch(PhoneNumber.Trim()))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("شماره موبایل وارد شده معتبر نمی‌باشد");
            }

            return result;
        }
    }
}
