/*
 * Holds a user name and an optional password, null by default, for checking a user.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Users
{
    public class ValidateUserDto
    {
        public string UserName { get; set; } = string.Empty;
        public string? Password { get; set; } = null;
    }
}
