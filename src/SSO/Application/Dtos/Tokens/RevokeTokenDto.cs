/*
 * The token pair to revoke. Both fields default to empty, not null.
 */
namespace Pelrovio.PS.Auto.SSO.Application.Dtos.Tokens;

public class RevokeTokenDto
{
    public string Token { get; set; } = string.Empty;
    public string RefreshToken { get; set; } = string.Empty;
}
