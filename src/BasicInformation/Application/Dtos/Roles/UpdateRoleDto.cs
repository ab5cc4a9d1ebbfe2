/*
 * Carries the new name and access code for an existing role and validates them. Every check runs,
 * and each failure sets BadRequest and adds a Persian message.
 */
using Pelrovio.Library.Dtos.Response;
using System.Net;
using System.Text.RegularExpressions;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Roles
{
    public class UpdateRoleDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public string AccessCode { get; set; } = string.Empty;
        public ResponseDto Validate()
        {
            ResponseDto result = new ResponseDto { HttpStatusCode = HttpStatusCode.OK };

            Regex nameRegex = new("^[ آابپتثجچحخدذرزژسشصضطظعغفقکگلمنوهیئ\\s]+$");
            // Not anchored, so any AccessCode that contains at least one digit passes: "12" and
            // "A1" both pass, while "AB" fails.
            Regex accessCodeRegex = new("\\d+");

            // Unlike InsertRoleDto, only a null or empty name counts as missing here.
            if (string.IsNullOrEmpty(Name))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("نام نقش نباید خالی باشد");
            }

            if (!string.IsNullOrEmpty(Name) && !nameRegex.IsMatch(Name))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("نام نقش باید فقط شامل حروف فارسی باشد");
            }

            // An empty AccessCode is allowed and skips the check.
            if (!string.IsNullOrEmpty(AccessCode) && !accessCodeRegex.IsMatch(AccessCode))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("کد دسترسی نقش معتبر نمی‌باشد");
            }


            return result;
        }
    }
}
