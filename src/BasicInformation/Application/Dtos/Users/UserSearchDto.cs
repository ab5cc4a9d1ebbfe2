/*
 * Filter for listing users that adds user-specific criteria to the shared SearchDto. Every
 * criterion is nullable, so "not set" stays distinct from false or empty, and the list fields hold
 * several user names, national codes or phone numbers at once.
 */
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos._shared;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Users
{
    public class UserSearchDto : SearchDto
    {
        public string? FullName { get; set; }
        public string? FirstName { get; set; }
        public string? LastName { get; set; }
        public string? UserName { get; set; }
        public bool? PasswordChangeRequired { get; set; } = null;
        public List<string>? UserNames { get; set; }
        public string? NationalCode { get; set; }
        public List<string>? NationalCodes { get; set; }
        public string? PhoneNumber { get; set; }
        public List<string>? PhoneNumbers { get; set; }
    }
}
