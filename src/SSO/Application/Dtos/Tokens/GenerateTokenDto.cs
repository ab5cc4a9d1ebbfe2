/*
 * Body of a token request. Every field is nullable, so the server decides which fields it needs.
 */
namespace Pelrovio.PS.Auto.SSO.Application.Dtos.Tokens;

public class GenerateTokenDto
{
    public string? UserName { get; set; }
    public string? SSOKey { get; set; }
    public string? Password { get; set; }
    public string? CurrentToken { get; set; }
    public Guid? RoleId { get; set; }
}
