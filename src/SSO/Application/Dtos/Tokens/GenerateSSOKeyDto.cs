/*
 * Username and password posted as JSON to ask for an SSO key.
 */
namespace Pelrovio.PS.Auto.SSO.Application.Dtos.Tokens;

public class GenerateSSOKeyDto
{
    public string UserName { get; set; }
    public string Password { get; set; }
}
