/*
 * The library's short example, run against the gateway stand-in (see the README):
 *   dotnet run --project example -- http://127.0.0.1:5080/
 * It adds a role, adds a user with that role, gets a token for the user, reads the current user's
 * roles and sends a message, printing what came back.
 */
using Microsoft.Extensions.Configuration;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.Pelrovio.PS.Auto.NotificationCenter.Application.Dtos;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Roles;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Users;
using Pelrovio.PS.Auto.BasicInformation.Services.Roles;
using Pelrovio.PS.Auto.BasicInformation.Services.Users;
using Pelrovio.PS.Auto.NotificationCenter.Services.Messages;
using Pelrovio.PS.Auto.SSO.Application.Dtos.Tokens;
using Pelrovio.PS.Auto.SSO.Services.Tokens;

var url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
var suffix = Guid.NewGuid().ToString("N")[..6];

var role = Data(await new RoleService(url).Insert(new InsertRoleDto { Name = "editor" + suffix, AccessCode = "1" }), "Add role");
var users = new UserService(url);
var newUser = new InsertUserDto { FirstName = "علی", LastName = "رضایی", NationalCode = "0012345679", UserName = "ali" + suffix };
var user = Data(await users.Insert(newUser), "Add user");
Data(await users.Update(new UpdateUserDto { Id = user.Id, FirstName = user.FirstName, LastName = user.LastName, NationalCode = user.NationalCode, RoleIds = [role.Id] }), "Give role");

// The stand-in's rule: a new user's password is its national code.
var token = Data(await new TokenService(url).GenerateToken(new GenerateTokenDto { UserName = newUser.UserName, Password = newUser.NationalCode, RoleId = role.Id }), "Get token");
var roles = Data(await users.GetCurrentUserRoles(token.Token), "Read roles");
Console.WriteLine($"Roles of {newUser.UserName}: {string.Join(", ", roles.Select(r => r.Name))}");

var configuration = new ConfigurationBuilder().AddInMemoryCollection([new("BaseURLs:Gateway", url)]).Build();
IMessageService messages = new MessageService(configuration);
var sent = await messages.SendMessage(new SendMessageRequestDto { PhoneNumbers = ["09121234567"], Value = "خوش آمدید" }, token.Token);
Console.WriteLine($"Message: {sent.HttpStatusCode} {string.Join(" ", sent.Messages)}");

static T Data<T>(ResponseDto<T> response, string step) =>
    response.Data ?? throw new InvalidOperationException($"{step}: {response.HttpStatusCode} {string.Join(" ", response.Messages)}");
