/*
 * An issued token and its refresh token, with an id and a time, as the token endpoints return
 * them.
 */
namespace Pelrovio.PS.Auto.SSO.Application.Dtos.Tokens;

public class TokenDto
{
    public Guid Id { get; set; }
    public DateTime DateTime { get; set; }
    public string Token { get; set; } = string.Empty;
    public string RefreshToken { get; set; } = string.Empty;
}
