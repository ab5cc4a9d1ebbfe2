using Gateway;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Roles;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Users;
using Pelrovio.PS.Auto.BasicInformation.Services.Roles;
using Pelrovio.PS.Auto.BasicInformation.Services.Users;
using Pelrovio.PS.Auto.SSO.Application.Dtos.Tokens;
using Pelrovio.PS.Auto.SSO.Services.Tokens;

namespace Pelrovio.PS.Auto.Tests;

/// <summary>
/// One gateway stand-in for the whole test run, started in-process on a free loopback port; tests
/// keep apart by unique names.
/// </summary>
public static class TestGateway
{
    private static readonly Lazy<Task<string>> Started = new(async () =>
    {
        var app = GatewayHost.Create(["--urls", "http://127.0.0.1:0"]);
        await app.StartAsync();
        return app.Urls.Single() + "/";
    });

    public static Task<string> Url => Started.Value;

    public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    public static InsertUserDto NewUser() => new()
    {
        FirstName = "علی",
        LastName = "رضایی",
        NationalCode = Unique("n"),
        UserName = Unique("u"),
        PhoneNumber = "09121234567",
    };

    /// <summary>
    /// A new user holding a new role, and a token for that user in that role.
    /// </summary>
    public static async Task<(UserDto User, RoleDto Role, string Token)> SignedIn()
    {
        var url = await Url;
        var role = (await new RoleService(url).Insert(new InsertRoleDto { Name = Unique("role") })).Data!;
        var dto = NewUser();
        var users = new UserService(url);
        var user = (await users.Insert(dto)).Data!;
        user = (await users.Update(new UpdateUserDto { Id = user.Id, FirstName = user.FirstName, LastName = user.LastName, NationalCode = dto.NationalCode, RoleIds = [role.Id] })).Data!;
        var token = await new TokenService(url).GenerateToken(new GenerateTokenDto { UserName = dto.UserName, Password = dto.NationalCode, RoleId = role.Id });
        return (user, role, token.Data!.Token);
    }
}
