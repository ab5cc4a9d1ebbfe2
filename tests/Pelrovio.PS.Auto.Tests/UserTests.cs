/*
 * Tests for users, roles, tokens and content uploads through the client services on the shared
 * gateway. Each test creates its own users from NewUser, whose national code also serves as the
 * first password, so credential checks log in with dto.NationalCode. Several tests follow state
 * across calls in order: disable then enable, reset request then password change, key then token
 * then refresh then revoke. Names are unique per run, so tests never share users or roles.
 */
using System.Net;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Roles;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Users;
using Pelrovio.PS.Auto.BasicInformation.Services.Roles;
using Pelrovio.PS.Auto.BasicInformation.Services.Users;
using Pelrovio.PS.Auto.Enumeration.Users;
using Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents;
using Pelrovio.PS.Auto.FileManager.Services.Contents;
using Pelrovio.PS.Auto.SSO.Application.Dtos.Tokens;
using Pelrovio.PS.Auto.SSO.Services.Tokens;
using static Pelrovio.PS.Auto.Tests.TestGateway;

namespace Pelrovio.PS.Auto.Tests;

public class UserTests
{
    /// <summary>
    /// Three bytes of content with a matching FileSize, enough for a profile photo or an upload.
    /// </summary>
    private static InsertContentDto Photo() => new() { Src = [1, 2, 3], FileName = "photo", FileExtension = ".jpg", ContentType = "image/jpeg", FileSize = 3 };

    [Fact]
    public async Task AddUser()
    {
        var dto = NewUser();
        dto.InsertContentDto = Photo();

        var result = await new UserService(await Url).Insert(dto);

        Assert.Equal(HttpStatusCode.OK, result.HttpStatusCode);
        // The normalized user name is the user name in upper case, computed with invariant
        // culture.
        Assert.Equal(dto.UserName.ToUpperInvariant(), result.Data!.NormalizedUserName);
        Assert.False(result.Data.IsRemoved);
        Assert.NotEqual(Guid.Empty, result.Data.Id);
        // The attached photo is stored and its reference returned as ProfilePhoto.
        Assert.False(string.IsNullOrEmpty(result.Data.ProfilePhoto));
        // Inserting the same request again is refused because the user name, and national code,
        // already exist.
        Assert.Equal(HttpStatusCode.BadRequest, (await new UserService(await Url).Insert(dto)).HttpStatusCode);
    }

    [Fact]
    public async Task RefusedValidateReturnsStatusAlone()
    {
        var dto = NewUser();
        // A Latin first name is refused; unlike other failures this one comes back as a bare
        // status, with no messages and no data.
        dto.FirstName = "Ali";

        var result = await new UserService(await Url).Insert(dto);

        Assert.Equal(HttpStatusCode.BadRequest, result.HttpStatusCode);
        Assert.Empty(result.Messages);
        Assert.Null(result.Data);
    }

    [Fact]
    public async Task ListUsersWithFilterAndPages()
    {
        var users = new UserService(await Url);
        var first = (await users.Insert(NewUser())).Data!;
        var second = (await users.Insert(NewUser())).Data!;
        // The FullName filter matches the first name followed by the start of the last name; the
        // user name list limits results to this test's two users.
        var search = new UserSearchDto { FullName = "علی رضا", UserNames = [first.UserName, second.UserName], IsRemoved = false };

        // PageIndex 1 with PageSize 1 skips one match, so the page holds the second user while
        // Count still reports both matches.
        var page = await users.GetList(new PaginationRequestDto<UserSearchDto, UserSortEnum> { PageIndex = 1, PageSize = 1, Search = search });

        Assert.Equal(HttpStatusCode.OK, page.HttpStatusCode);
        Assert.Equal(2, page.Count);
        Assert.Equal(second.Id, Assert.Single(page.Items).Id);
        // The same words in reverse order match nobody, so word order counts in the name search.
        search.FullName = "رضایی علی";
        Assert.Equal(0, (await users.GetList(new PaginationRequestDto<UserSearchDto, UserSortEnum> { Search = search })).Count);
    }

    [Fact]
    public async Task FetchUserByIdAndByName()
    {
        var users = new UserService(await Url);
        var user = (await users.Insert(NewUser())).Data!;

        Assert.Equal(user.UserName, (await users.GetUserById(user.Id)).Data!.UserName);
        // The lookup by an upper-cased user name still finds the user, so user name matching
        // ignores case.
        Assert.Equal(user.Id, (await users.GetUserByUserName(user.UserName.ToUpperInvariant())).Data!.Id);
        Assert.Equal(HttpStatusCode.NotFound, (await users.GetUserById(Guid.NewGuid())).HttpStatusCode);
    }

    [Fact]
    public async Task EditUserWithRoles()
    {
        var url = await Url;
        var users = new UserService(url);
        var user = (await users.Insert(NewUser())).Data!;
        var role = (await new RoleService(url).Insert(new InsertRoleDto { Name = Unique("r") })).Data!;

        // Only some fields are sent; RoleIds sets the user's roles, which come back as role names.
        var result = await users.Update(new UpdateUserDto { Id = user.Id, FirstName = "حسن", PhoneNumber = "09351234567", RoleIds = [role.Id] });

        Assert.Equal(HttpStatusCode.OK, result.HttpStatusCode);
        Assert.Equal("حسن", result.Data!.FirstName);
        Assert.Equal([role.Name], result.Data.Roles);
        // An unknown role id makes the whole update fail with NotFound.
        Assert.Equal(HttpStatusCode.NotFound, (await users.Update(new UpdateUserDto { Id = user.Id, RoleIds = [Guid.NewGuid()] })).HttpStatusCode);
    }

    [Fact]
    public async Task DisableAndEnable()
    {
        var users = new UserService(await Url);
        var dto = NewUser();
        var user = (await users.Insert(dto)).Data!;
        // NewUser's national code is the user's password until it is changed.
        var login = new ValidateUserDto { UserName = dto.UserName, Password = dto.NationalCode };

        Assert.Equal(HttpStatusCode.OK, (await users.Disable(user.Id)).HttpStatusCode);
        Assert.True((await users.GetUserById(user.Id)).Data!.IsRemoved);
        // A disabled user cannot log in: validation answers Unauthorized even with the right
        // password.
        Assert.Equal(HttpStatusCode.Unauthorized, (await users.ValidateUser(login)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.OK, (await users.Enable(user.Id)).HttpStatusCode);
        Assert.False((await users.GetUserById(user.Id)).Data!.IsRemoved);
        // Disabling an unknown id gives NotFound.
        Assert.Equal(HttpStatusCode.NotFound, (await users.Disable(Guid.NewGuid())).HttpStatusCode);
    }

    [Fact]
    public async Task CheckCredentials()
    {
        var users = new UserService(await Url);
        var dto = NewUser();
        var user = (await users.Insert(dto)).Data!;

        var result = await users.ValidateUser(new ValidateUserDto { UserName = dto.UserName, Password = dto.NationalCode });

        Assert.Equal(user.Id, result.Data!.Id);
        Assert.Equal(HttpStatusCode.Unauthorized, (await users.ValidateUser(new ValidateUserDto { UserName = dto.UserName, Password = "wrong" })).HttpStatusCode);
    }

    [Fact]
    public async Task ValidateWouldBeUser()
    {
        var users = new UserService(await Url);
        var dto = NewUser();

        // ValidatePassword checks a would-be user without storing it; a two-character user name is
        // refused.
        Assert.Equal(HttpStatusCode.OK, (await users.ValidatePassword(dto)).HttpStatusCode);
        dto.UserName = "ab";
        Assert.Equal(HttpStatusCode.BadRequest, (await users.ValidatePassword(dto)).HttpStatusCode);
    }

    [Fact]
    public async Task PasswordResetFlow()
    {
        var users = new UserService(await Url);
        var dto = NewUser();
        var user = (await users.Insert(dto)).Data!;
        // The reset request only flags the user; the old password keeps working until the change
        // is made.
        await users.ResetPasswordRequest(user.Id);
        Assert.True((await users.GetUserById(user.Id)).Data!.PasswordChangeRequired);

        // The change token is obtained with the current credentials.
        var token = (await users.GenerateChangePasswordToken(new ValidateUserDto { UserName = dto.UserName, Password = dto.NationalCode })).Data!;
        var reset = new ResetPasswordDto { ChangePasswordToken = token, UserName = dto.UserName, Password = "new-pass", RePassword = "other" };
        // Password and RePassword must match; on a mismatch the request is refused, and the next
        // attempt can still use the same token.
        Assert.Equal(HttpStatusCode.BadRequest, (await users.ResetPassword(reset)).HttpStatusCode);
        reset.RePassword = "new-pass";
        Assert.Equal(HttpStatusCode.OK, (await users.ResetPassword(reset)).HttpStatusCode);
        // Once a reset has succeeded, the same token is refused, so each change token works only
        // once.
        Assert.Equal(HttpStatusCode.BadRequest, (await users.ResetPassword(reset)).HttpStatusCode);

        var login = await users.ValidateUser(new ValidateUserDto { UserName = dto.UserName, Password = "new-pass" });
        // Logging in with the new password works, and the change flag is cleared.
        Assert.False(login.Data!.PasswordChangeRequired);
        Assert.Equal(HttpStatusCode.Unauthorized, (await users.ValidateUser(new ValidateUserDto { UserName = dto.UserName, Password = dto.NationalCode })).HttpStatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await users.GenerateChangePasswordToken(new ValidateUserDto { UserName = dto.UserName, Password = "wrong" })).HttpStatusCode);
    }

    [Fact]
    public async Task CurrentUserRoles()
    {
        var (_, role, token) = await SignedIn();

        var users = new UserService(await Url);
        var result = await users.GetCurrentUserRoles(token);

        // The token was issued for one role, so exactly that role is returned.
        Assert.Equal(role.Id, Assert.Single(result.Data!).Id);
        Assert.Equal(HttpStatusCode.Unauthorized, (await users.GetCurrentUserRoles()).HttpStatusCode);
        // The token is accepted with or without a leading "Bearer " scheme.
        Assert.Equal(role.Id, Assert.Single((await users.GetCurrentUserRoles("Bearer " + token)).Data!).Id);
        // A random string is not a valid token and gives Unauthorized, as does sending no token at
        // all.
        Assert.Equal(HttpStatusCode.Unauthorized, (await new UserService(await Url).GetCurrentUserRoles(Unique("t"))).HttpStatusCode);
    }

    [Fact]
    public async Task ManageRoles()
    {
        var url = await Url;
        var roles = new RoleService(url);
        var name = Unique("role");
        var role = (await roles.Insert(new InsertRoleDto { Name = name, AccessCode = "1" })).Data!;
        // The normalized name is the name in upper case, and it is what uniqueness is checked on:
        // the same name in upper case is refused.
        Assert.Equal(name.ToUpperInvariant(), role.NormalizedName);
        Assert.Equal(HttpStatusCode.BadRequest, (await roles.Insert(new InsertRoleDto { Name = name.ToUpperInvariant() })).HttpStatusCode);

        var users = new UserService(url);
        var user = (await users.Insert(NewUser())).Data!;
        await users.Update(new UpdateUserDto { Id = user.Id, RoleIds = [role.Id] });
        var updated = await roles.Update(new UpdateRoleDto { Id = role.Id, Name = "ناظر", AccessCode = "2" });
        // Every role update gets a new ConcurrencyStamp.
        Assert.NotEqual(role.ConcurrencyStamp, updated.Data!.ConcurrencyStamp);
        // Users show role names, so a renamed role appears under its new name on users that
        // already hold it.
        Assert.Equal(["ناظر"], (await users.GetUserById(user.Id)).Data!.Roles);
        Assert.Equal(HttpStatusCode.NotFound, (await roles.Update(new UpdateRoleDto { Id = Guid.NewGuid(), Name = "ناظر" })).HttpStatusCode);

        Assert.Equal("2", (await roles.GetRoleById(role.Id)).Data!.AccessCode);
        Assert.Equal(role.Id, (await roles.GetRoleByName("ناظر")).Data!.Id);
        // The Name filter matches the start of a name, and RoleIds limits the search to this role;
        // the rename makes the name the same in every run.
        var list = await roles.GetList(new PaginationRequestDto<RoleSearchDto> { Search = new RoleSearchDto { Name = "ناظ", RoleIds = [role.Id] } });
        Assert.Equal(role.Id, Assert.Single(list.Items).Id);
        async Task<int> Count(RoleSearchDto search) => (await roles.GetList(new PaginationRequestDto<RoleSearchDto> { Search = search })).Count;
        // The insert-time bounds use a one-minute window: from one minute ago finds the role, up
        // to one minute ago does not.
        Assert.Equal(1, await Count(new RoleSearchDto { Name = "ناظ", IsRemoved = false, InsertTimeFrom = DateTime.Now.AddMinutes(-1) }));
        Assert.Equal(0, await Count(new RoleSearchDto { Name = "ناظ", IsRemoved = true }));
        Assert.Equal(0, await Count(new RoleSearchDto { Name = "ناظ", InsertTimeTo = DateTime.Now.AddMinutes(-1) }));

        Assert.Equal(HttpStatusCode.OK, (await roles.Delete(role.Id)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await roles.GetRoleById(role.Id)).HttpStatusCode);
        // Deleting a role also removes it from the users that held it.
        Assert.Empty((await users.GetUserById(user.Id)).Data!.Roles);
    }

    [Fact]
    public async Task SsoKeyTokenRefreshCheckAndRevoke()
    {
        var url = await Url;
        var dto = NewUser();
        await new UserService(url).Insert(dto);
        var tokens = new TokenService(url);

        var key = (await tokens.GenerateSSOKey(new GenerateSSOKeyDto { UserName = dto.UserName, Password = dto.NationalCode })).Data!;
        // The SSO key is exchanged for a token once; a second exchange with the same key is
        // refused.
        var first = (await tokens.GenerateToken(new GenerateTokenDto { SSOKey = key })).Data!;
        Assert.Equal(HttpStatusCode.Unauthorized, (await tokens.GenerateToken(new GenerateTokenDto { SSOKey = key })).HttpStatusCode);
        // Switching the current token to a role the user does not hold gives Forbidden, not
        // Unauthorized.
        Assert.Equal(HttpStatusCode.Forbidden, (await tokens.GenerateToken(new GenerateTokenDto { CurrentToken = first.Token, RoleId = Guid.NewGuid() })).HttpStatusCode);
        Assert.Equal(HttpStatusCode.OK, (await tokens.CheckTokenRevoked(first.Token)).HttpStatusCode);
        // Called with no token, the check answers Unauthorized.
        Assert.Equal(HttpStatusCode.Unauthorized, (await tokens.CheckTokenRevoked()).HttpStatusCode);

        // Refreshing issues a new token pair and revokes the old access token; the old refresh
        // token cannot be used again.
        var second = (await tokens.GenerateRefreshToken(first.RefreshToken)).Data!;
        Assert.Equal(HttpStatusCode.Unauthorized, (await tokens.CheckTokenRevoked(first.Token)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.OK, (await tokens.CheckTokenRevoked(second.Token)).HttpStatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await tokens.GenerateRefreshToken(first.RefreshToken)).HttpStatusCode);

        // Revoking needs both tokens of the pair; afterwards the access token is reported as
        // revoked.
        Assert.Equal(HttpStatusCode.OK, (await tokens.Revoke(new RevokeTokenDto { Token = second.Token, RefreshToken = second.RefreshToken })).HttpStatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await tokens.CheckTokenRevoked(second.Token)).HttpStatusCode);
        // A pair that was never issued gives NotFound.
        Assert.Equal(HttpStatusCode.NotFound, (await tokens.Revoke(new RevokeTokenDto { Token = Unique("t"), RefreshToken = Unique("r") })).HttpStatusCode);
        Assert.Equal(HttpStatusCode.Unauthorized, (await tokens.GenerateSSOKey(new GenerateSSOKeyDto { UserName = dto.UserName, Password = "wrong" })).HttpStatusCode);
    }

    [Fact]
    public async Task UploadContent()
    {
        var contents = new ContentService(await Url);

        var result = await contents.Insert(Photo());

        Assert.Equal(HttpStatusCode.OK, result.HttpStatusCode);
        Assert.False(string.IsNullOrEmpty(result.Data));
        // An empty content request, with no bytes and no file details, is refused as a bad
        // request.
        Assert.Equal(HttpStatusCode.BadRequest, (await contents.Insert(new InsertContentDto())).HttpStatusCode);
    }
}
