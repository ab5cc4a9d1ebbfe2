/*
 * Wraps the user endpoints of a remote HTTP API so that callers get a response DTO back instead of
 * an exception. Each public method builds a relative path, sets the request's Authorization header
 * if a token is given, sends one request through the instance's single HttpClient, and then either
 * deserializes the body or records the status code and the error message. Failures never reach the
 * caller as exceptions: transport and parsing errors become one entry in Messages, and non-success
 * replies return with only the status code set. A token given to one call is sent with that call
 * alone, so calls on one instance with other tokens, or none, do not share it.
 */
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Roles;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Users;
using Pelrovio.PS.Auto.Enumeration.Users;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http.Headers;
using System.Text;

namespace Pelrovio.PS.Auto.BasicInformation.Services.Users;

/// <summary>
/// The url parameter is read only by the property initializer below; the local url inside each
/// method is a separate variable that holds the relative endpoint path.
/// </summary>
public class UserService(string url)
{
    public HttpClient _httpClient { get; set; } = new HttpClient { BaseAddress = new Uri(url) };
    /// <summary>
    /// Sends the paging and search request as a JSON POST body and returns one page of users. The
    /// other methods repeat this pattern and differ only in the path, the HTTP verb, the body and
    /// the result type.
    /// </summary>
    public async Task<PaginatedItemsDto<UserDto>> GetList(PaginationRequestDto<UserSearchDto, UserSortEnum> paginationRequestDto, string? token = null)
    {
        // The result is created outside the try so that the catch block can fill in the same
        // object.
        var result = new PaginatedItemsDto<UserDto>();
        // Starts at 500 so that an exception thrown before any response arrives is reported as
        // 500. For example, a refused connection raises HttpRequestException, and the result holds
        // its message and InternalServerError.
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            var url = "BasicInformation/User/GetList";
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            // A null or empty token sends no Authorization header with this request.
            if (!string.IsNullOrEmpty(token))
            {
                // Parse reads the token as the whole header value, so a raw token goes out with
                // no prefix added and a value such as "Bearer abc" keeps its scheme. A value that
                // is not a valid header fails with FormatException, which the catch reports as 500.
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(paginationRequestDto), Encoding.UTF8, "application/json");
            var response = await _httpClient.SendAsync(request);
            // The status is captured before the body is read. If reading or parsing then fails,
            // the catch reports the real status, for example 200, rather than 500.
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            // IsSuccessStatusCode is true only for 200 through 299.
            if (response.IsSuccessStatusCode)
            {
                var responseString = await response.Content.ReadAsStringAsync();
                // On success the whole result is replaced by the server's JSON, so the status code
                // set above is discarded and the returned object carries whatever the body
                // contains. A body that is the JSON literal null deserializes to null, and the
                // throw turns it into the message "response is empty" with the real status code.
                result = JsonConvert.DeserializeObject<PaginatedItemsDto<UserDto>>(responseString) ?? throw new Exception("response is empty");
                return result;
            }
            // On a non-success status the body is never read, so a 404, for example, comes back as
            // HttpStatusCode 404 with Messages left at the new DTO's default.
            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception e)
        {
            // Only the exception's own message is kept; the exception type, stack trace and inner
            // exceptions are dropped.
            result.Messages = [e.Message];
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Interpolating a Guid gives its default 36-character hyphenated form as one path segment. The
    /// request is a GET with no body.
    /// </summary>
    public async Task<ResponseDto<UserDto>> GetUserById(Guid id, string? token = null)
    {
        var result = new ResponseDto<UserDto>();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            var url = $"BasicInformation/User/GetUserById/{id}";
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var responseString = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<ResponseDto<UserDto>>(responseString) ?? throw new Exception("response is empty");
                return result;
            }
            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception e)
        {
            result.Messages = [e.Message];
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// userName is escaped as a single path segment, so a '/', '?' or '#' in it stays part of the
    /// name.
    /// </summary>
    public async Task<ResponseDto<UserDto>> GetUserByUserName(string userName, string? token = null)
    {
        var result = new ResponseDto<UserDto>();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            var url = "BasicInformation/User/GetUserByUserName/" + Uri.EscapeDataString(userName);
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var responseString = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<ResponseDto<UserDto>>(responseString) ?? throw new Exception("response is empty");
                return result;
            }
            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception e)
        {
            result.Messages = [e.Message];
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Posts the new user as JSON. On success the UserDto comes from the server's reply, not from
    /// the input.
    /// </summary>
    public async Task<ResponseDto<UserDto>> Insert(InsertUserDto insertUserDto, string? token = null)
    {
        var result = new ResponseDto<UserDto>();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            var url = "BasicInformation/User/Insert";
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(insertUserDto), Encoding.UTF8, "application/json");
            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var responseString = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<ResponseDto<UserDto>>(responseString) ?? throw new Exception("response is empty");
                return result;
            }
            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception e)
        {
            result.Messages = [e.Message];
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Posts the credentials. The server decides what counts as valid; this method only passes
    /// through the status and the body.
    /// </summary>
    public async Task<ResponseDto<UserDto>> ValidateUser(ValidateUserDto loginDto, string? token = null)
    {
        var result = new ResponseDto<UserDto>();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            var url = "BasicInformation/User/ValidateUser";
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(loginDto), Encoding.UTF8, "application/json");
            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var responseString = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<ResponseDto<UserDto>>(responseString) ?? throw new Exception("response is empty");
                return result;
            }
            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception e)
        {
            result.Messages = [e.Message];
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Uses PUT rather than POST; otherwise it is handled the same way as Insert.
    /// </summary>
    public async Task<ResponseDto<UserDto>> Update(UpdateUserDto updateUserDto, string? token = null)
    {
        var result = new ResponseDto<UserDto>();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            var url = "BasicInformation/User/Update";
            using var request = new HttpRequestMessage(HttpMethod.Put, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(updateUserDto), Encoding.UTF8, "application/json");
            HttpResponseMessage response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var responseString = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<ResponseDto<UserDto>>(responseString) ?? throw new Exception("response is empty");
                return result;
            }
            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception e)
        {
            result.Messages = [e.Message];
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Sends DELETE with the id in the path and no body. The non-generic ResponseDto carries no
    /// user data, only the outcome.
    /// </summary>
    public async Task<ResponseDto> Disable(Guid id, string? token = null)
    {
        var result = new ResponseDto();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            var url = $"BasicInformation/User/Disable/{id}";
            using var request = new HttpRequestMessage(HttpMethod.Delete, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var responseString = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<ResponseDto>(responseString) ?? throw new Exception("response is empty");
                return result;
            }
            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception e)
        {
            result.Messages = [e.Message];
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// No id is sent, so the only per-user input the request carries is the Authorization header
    /// built from the token passed here.
    /// </summary>
    public async Task<ResponseDto<List<RoleDto>>> GetCurrentUserRoles(string? token = null)
    {
        var result = new ResponseDto<List<RoleDto>>();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            var url = $"BasicInformation/User/GetCurrentUserRoles";
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var responseString = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<ResponseDto<List<RoleDto>>>(responseString) ?? throw new Exception("response is empty");
                return result;
            }
            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception e)
        {
            result.Messages = [e.Message];
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Posts a complete InsertUserDto, not just a password, and returns only the status and
    /// messages.
    /// </summary>
    public async Task<ResponseDto> ValidatePassword(InsertUserDto insertUserDto, string? token = null)
    {
        var result = new ResponseDto();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            var url = "BasicInformation/User/ValidatePassword";
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(insertUserDto), Encoding.UTF8, "application/json");
            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var responseString = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<ResponseDto>(responseString) ?? throw new Exception("response is empty");
                return result;
            }
            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception e)
        {
            result.Messages = [e.Message];
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Uses DELETE with the id in the path and no body, the same as Disable and Enable.
    /// </summary>
    public async Task<ResponseDto> ResetPasswordRequest(Guid id, string? token = null)
    {
        var result = new ResponseDto();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            var url = $"BasicInformation/User/ResetPasswordRequest/{id}";
            using var request = new HttpRequestMessage(HttpMethod.Delete, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var responseString = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<ResponseDto>(responseString) ?? throw new Exception("response is empty");
                return result;
            }
            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception e)
        {
            result.Messages = [e.Message];
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Enable and Disable differ only in their path segment, so the path alone decides which action
    /// the server takes.
    /// </summary>
    public async Task<ResponseDto> Enable(Guid id, string? token = null)
    {
        var result = new ResponseDto();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            var url = $"BasicInformation/User/Enable/{id}";
            using var request = new HttpRequestMessage(HttpMethod.Delete, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var responseString = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<ResponseDto>(responseString) ?? throw new Exception("response is empty");
                return result;
            }
            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception e)
        {
            result.Messages = [e.Message];
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Unlike ResetPasswordRequest, which uses DELETE with an id, this call posts the reset details
    /// as a JSON body.
    /// </summary>
    public async Task<ResponseDto> ResetPassword(ResetPasswordDto resetPasswordDto, string? token = null)
    {
        var result = new ResponseDto();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            var url = "BasicInformation/User/ResetPassword";
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(resetPasswordDto), Encoding.UTF8, "application/json");
            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var responseString = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<ResponseDto>(responseString) ?? throw new Exception("response is empty");
                return result;
            }
            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception e)
        {
            result.Messages = [e.Message];
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Posts the same ValidateUserDto type that ValidateUser uses and expects a string payload. The
    /// token parameter only sets the request header and is unrelated to the string this call
    /// returns.
    /// </summary>
    public async Task<ResponseDto<string>> GenerateChangePasswordToken(ValidateUserDto validateUserDto, string? token = null)
    {
        var result = new ResponseDto<string>();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            var url = "BasicInformation/User/GenerateChangePasswordToken";
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(validateUserDto), Encoding.UTF8, "application/json");
            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                var responseString = await response.Content.ReadAsStringAsync();
                result = JsonConvert.DeserializeObject<ResponseDto<string>>(responseString) ?? throw new Exception("response is empty");
                return result;
            }
            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception e)
        {
            // A 2xx status together with a message here means the reply arrived but could not be
            // parsed, for example a JsonReaderException from a body that is not JSON.
            result.Messages = [e.Message];
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
}
