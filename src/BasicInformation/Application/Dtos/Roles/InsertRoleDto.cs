/*
 * Carries a new role's name and access code. Validate requires only a name: a null, empty or
 * whitespace-only name gives BadRequest with a Persian message, and AccessCode is not checked.
 */
using Pelrovio.Library.Dtos.Response;
using System.Net;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Roles
{
    public class InsertRoleDto
    {
        public string Name { get; set; } = string.Empty;
        public string AccessCode { get; set; } = string.Empty;
        public ResponseDto Validate()
        {
            ResponseDto result = new() { HttpStatusCode = HttpStatusCode.OK };
            if (string.IsNullOrWhiteSpace(Name))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("نام نقش نباید خالی باشد");
            }
            return result;
        }
    }
}
