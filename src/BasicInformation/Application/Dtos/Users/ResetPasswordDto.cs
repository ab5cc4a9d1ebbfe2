/*
 * Carries a password reset: the token, the user name, and the new password entered twice. It has
 * no checks of its own.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Users
{
    public class ResetPasswordDto
    {
        public string ChangePasswordToken { get; set; } = string.Empty;
        public string UserName { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public string RePassword { get; set; } = string.Empty;
    }
}
