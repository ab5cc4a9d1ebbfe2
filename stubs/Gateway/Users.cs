/*
 * Part of the stand-in for the remote gateway (see Program.cs): users, roles and SSO tokens, kept
 * in memory. The stand-in's own rule: a new user's password, and the one that a reset request
 * restores, is the user's NationalCode. Tokens, keys and refresh tokens are Guid "N" strings, and
 * the Authorization header carries a token as its whole value or after "Bearer ".
 */
using System.Net;
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Roles;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Users;
using Pelrovio.PS.Auto.SSO.Application.Dtos.Tokens;

namespace Gateway;

public class Session(Guid userId, Guid? roleId)
{
    public Guid Id { get; } = Guid.NewGuid();
    public DateTime Time { get; } = DateTime.Now;
    public string Token { get; } = Store.NewToken();
    public string RefreshToken { get; } = Store.NewToken();
    public Guid UserId { get; } = userId;
    public Guid? RoleId { get; } = roleId;
    public bool Revoked { get; set; }
}

public partial class Store
{
    private readonly Dictionary<Guid, UserDto> users = [];
    private readonly Dictionary<Guid, string> passwords = [];
    private readonly Dictionary<Guid, List<Guid>> userRoles = [];
    private readonly Dictionary<Guid, RoleDto> roles = [];
    private readonly Dictionary<Guid, DateTime> roleInsertTimes = [];
    private readonly Dictionary<string, Guid> changePasswordTokens = [];
    private readonly Dictionary<string, Guid> ssoKeys = [];
    private readonly List<Session> sessions = [];

    public static string NewToken() => Guid.NewGuid().ToString("N");

    private static string FullName(UserDto user) => $"{user.FirstName} {user.LastName}";

    private Session? Live(string? token) => sessions.FirstOrDefault(s => s.Token == token && !s.Revoked);

    private Session? CallerOf(HttpRequest request) => Live(request.Headers.Authorization.ToString().Split(' ').Last());

    private Guid CallerId(Session? caller) => caller?.UserId ?? Guid.Empty;

    private string CallerName(Session? caller) => caller == null ? string.Empty : FullName(users[caller.UserId]);

    private string CallerRole(Session? caller) => caller?.RoleId is { } id && roles.TryGetValue(id, out var role) ? role.Name : string.Empty;

    private UserDto? UserNamed(string? userName) => users.Values.FirstOrDefault(u => u.NormalizedUserName == userName?.ToUpperInvariant());

    private UserDto? SignIn(string? userName, string? password) =>
        UserNamed(userName) is { IsRemoved: false } user && passwords[user.Id] == password ? user : null;

    private void ShowRoles(UserDto user) => user.Roles = userRoles[user.Id].Select(id => roles[id].Name).ToList();

    private void MapUsers()
    {
        const string path = "BasicInformation/User/";
        Post<PaginationRequestDto<UserSearchDto>>(path + "GetList", (request, _) =>
            Page(users.Values, request, new() { ["FullName"] = u => FullName(u) }));
        Get(path + "GetUserById/{key}", (key, _) => GetOne(users, key));
        Get(path + "GetUserByUserName/{key}", (key, _) => UserNamed(key) is { } user ? Ok(user) : NotFound());
        Post<InsertUserDto>(path + "Insert", (dto, _) => Check(dto.Validate(), dto.InsertContentDto) ?? AddUser(dto));
        Put<UpdateUserDto>(path + "Update", (dto, _) => Check(dto.Validate(), dto.InsertContentDto) ?? UpdateUser(dto));
        Delete(path + "Disable/{key}", (key, _) => SetRemoved(key, true));
        Delete(path + "Enable/{key}", (key, _) => SetRemoved(key, false));
        Post<ValidateUserDto>(path + "ValidateUser", (dto, _) =>
            SignIn(dto.UserName, dto.Password) is { } user ? Ok(user) : Fail(HttpStatusCode.Unauthorized));
        Post<InsertUserDto>(path + "ValidatePassword", (dto, _) => Check(dto.Validate()) ?? Ok());
        Delete(path + "ResetPasswordRequest/{key}", (key, _) =>
        {
            if (Find(users, key) is not { } user) return NotFound();
            passwords[user.Id] = user.NationalCode;
            user.PasswordChangeRequired = true;
            return Ok();
        });
        Post<ValidateUserDto>(path + "GenerateChangePasswordToken", (dto, _) =>
        {
            if (SignIn(dto.UserName, dto.Password) is not { } user) return Fail(HttpStatusCode.Unauthorized);
            var token = NewToken();
            changePasswordTokens[token] = user.Id;
            return Ok(token);
        });
        Post<ResetPasswordDto>(path + "ResetPassword", (dto, _) =>
        {
            if (!changePasswordTokens.TryGetValue(dto.ChangePasswordToken, out var id) || UserNamed(dto.UserName)?.Id != id
                || string.IsNullOrEmpty(dto.Password) || dto.Password != dto.RePassword)
            {
                return Fail(HttpStatusCode.BadRequest, "درخواست تغییر رمز عبور معتبر نمی‌باشد");
            }
            changePasswordTokens.Remove(dto.ChangePasswordToken);
            passwords[id] = dto.Password;
            users[id].PasswordChangeRequired = false;
            return Ok();
        });
        Get(path + "GetCurrentUserRoles", (_, caller) => caller == null
            ? Fail(HttpStatusCode.Unauthorized)
            : Ok(userRoles[caller.UserId].Select(id => roles[id]).ToList()));
    }

    private IResult AddUser(InsertUserDto dto)
    {
        if (UserNamed(dto.UserName) != null) return Fail(HttpStatusCode.BadRequest, "نام کاربری تکراری است");
        var user = Insert(users, dto);
        user.NormalizedUserName = dto.UserName.ToUpperInvariant();
        user.InsertTime = DateTime.Now;
        user.ProfilePhoto = StoreFile(dto.InsertContentDto);
        passwords[user.Id] = dto.NationalCode;
        userRoles[user.Id] = [];
        return Ok(user);
    }

    private IResult UpdateUser(UpdateUserDto dto)
    {
        if (!users.TryGetValue(dto.Id, out var user) || dto.RoleIds.Any(id => !roles.ContainsKey(id))) return NotFound();
        CopyOnto(dto, user);
        user.ProfilePhoto = StoreFile(dto.InsertContentDto) ?? user.ProfilePhoto;
        userRoles[user.Id] = [.. dto.RoleIds.Distinct()];
        ShowRoles(user);
        return Ok(user);
    }

    private IResult SetRemoved(string key, bool removed)
    {
        if (Find(users, key) is not { } user) return NotFound();
        user.IsRemoved = removed;
        return Ok();
    }

    private RoleDto? RoleNamed(string name) => roles.Values.FirstOrDefault(r => r.NormalizedName == name.ToUpperInvariant());

    private void MapRoles()
    {
        const string path = "BasicInformation/Role/";
        Post<InsertRoleDto>(path + "Insert", (dto, _) =>
        {
            if (Check(dto.Validate()) is { } refused) return refused;
            if (RoleNamed(dto.Name) != null) return Fail(HttpStatusCode.BadRequest, "نام نقش تکراری است");
            var role = Insert(roles, dto);
            role.NormalizedName = dto.Name.ToUpperInvariant();
            role.ConcurrencyStamp = Guid.NewGuid().ToString();
            roleInsertTimes[role.Id] = DateTime.Now;
            return Ok(role);
        });
        Put<UpdateRoleDto>(path + "Update", (dto, _) =>
        {
            if (Check(dto.Validate()) is { } refused) return refused;
            if (!roles.TryGetValue(dto.Id, out var role)) return NotFound();
            CopyOnto(dto, role);
            role.NormalizedName = dto.Name.ToUpperInvariant();
            role.ConcurrencyStamp = Guid.NewGuid().ToString();
            foreach (var user in users.Values.Where(u => userRoles[u.Id].Contains(role.Id))) ShowRoles(user);
            return Ok(role);
        });
        Delete(path + "Delete/{key}", (key, _) =>
        {
            if (Find(roles, key) is not { } role) return NotFound();
            roles.Remove(role.Id);
            foreach (var user in users.Values)
            {
                if (userRoles[user.Id].Remove(role.Id)) ShowRoles(user);
            }
            return Ok();
        });
        Get(path + "GetRoleById/{key}", (key, _) => GetOne(roles, key));
        Get(path + "GetRoleByName/{key}", (key, _) => RoleNamed(key) is { } role ? Ok(role) : NotFound());
        Post<PaginationRequestDto<RoleSearchDto>>(path + "GetList", (request, _) =>
            Page(roles.Values, request, new()
            {
                ["RoleId"] = r => r.Id,
                // A held role is never removed: Delete takes it away.
                ["IsRemoved"] = _ => false,
                ["InsertTime"] = r => roleInsertTimes[r.Id],
            }));
    }

    private void MapTokens()
    {
        const string path = "SSO/Token/";
        Post<GenerateSSOKeyDto>(path + "GenerateSSOKey", (dto, _) =>
        {
            if (SignIn(dto.UserName, dto.Password) is not { } user) return Fail(HttpStatusCode.Unauthorized);
            var key = NewToken();
            ssoKeys[key] = user.Id;
            return Ok(key);
        });
        Post<GenerateTokenDto>(path + "GenerateToken", (dto, _) =>
        {
            var userId = dto.UserName != null ? SignIn(dto.UserName, dto.Password)?.Id
                : dto.SSOKey != null && ssoKeys.Remove(dto.SSOKey, out var keyUser) ? keyUser
                : Live(dto.CurrentToken)?.UserId;
            if (userId is not { } id) return Fail(HttpStatusCode.Unauthorized);
            if (dto.RoleId is { } roleId && !userRoles[id].Contains(roleId)) return Fail(HttpStatusCode.Forbidden);
            return Ok(Issue(new Session(id, dto.RoleId)));
        });
        Get(path + "GenerateRefreshToken/{key}", (key, _) =>
        {
            if (sessions.FirstOrDefault(s => s.RefreshToken == key && !s.Revoked) is not { } old) return Fail(HttpStatusCode.Unauthorized);
            old.Revoked = true;
            return Ok(Issue(new Session(old.UserId, old.RoleId)));
        });
        Delete(path + "CheckTokenRevoked", (_, caller) => caller != null ? Ok() : Fail(HttpStatusCode.Unauthorized));
        Put<RevokeTokenDto>(path + "Revoke", (dto, _) =>
        {
            if (sessions.FirstOrDefault(s => s.Token == dto.Token && s.RefreshToken == dto.RefreshToken) is not { } session) return NotFound();
            session.Revoked = true;
            return Ok();
        });
    }

    private TokenDto Issue(Session session)
    {
        sessions.Add(session);
        return new TokenDto { Id = session.Id, DateTime = session.Time, Token = session.Token, RefreshToken = session.RefreshToken };
    }
}
