/*
 * Wraps the role endpoints of a remote service behind one HttpClient whose base address is fixed
 * at construction. Every method builds a relative path under BasicInformation/Role, sets the
 * request's Authorization header when given a token, sends the request and turns the outcome into a
 * result object. A success status returns the parsed JSON body, any other status returns only the
 * code, and an exception returns its message with the last known status, so callers check
 * HttpStatusCode and Messages instead of catching.
 */
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Roles;
using Newtonsoft.Json;

namespace Pelrovio.PS.Auto.BasicInformation.Services.Roles;

public class RoleService
{
    /// <summary>
    /// Shared by every call on this instance; each call sets its Authorization header on its own
    /// request, and assigning a new client replaces the base address.
    /// </summary>
    public HttpClient _httpClient { get; set; }

    public RoleService(string url)
    {
        // new Uri throws for a null or non-absolute url, so construction fails before any request;
        // request paths then resolve against this address by URI rules, which keep the base's last
        // segment only when it ends with a slash.
        this._httpClient = new HttpClient() { BaseAddress = new Uri(url) };
    }

    /// <summary>
    /// Sends an HTTP DELETE with the id in the path and no body; the server's JSON reply becomes
    /// the result.
    /// </summary>
    public async Task<ResponseDto> Delete(Guid id,string? token= null)
    {
        ResponseDto result = new ResponseDto();
        // Starts at 500 so a failure before any response arrives, such as a network error or
        // timeout, is reported as InternalServerError; once the server answers, its real code
        // replaces this value.
        var statusCode = System.Net.HttpStatusCode.InternalServerError;
        try
        {
            string url = $"BasicInformation/Role/Delete/{id}";
            using var request = new HttpRequestMessage(HttpMethod.Delete, url);
            // Only a non-empty token sets the header, on this request alone. The token is parsed
            // as the header value, so a raw token goes out as it is and "Bearer abc" keeps its
            // scheme.
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization =
                    System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }
            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                // The parsed body replaces the whole result, so HttpStatusCode now holds what the
                // body contains, not the code set above. A body of JSON null throws, and the catch
                // returns the earlier object with the real status, for example 200 plus the
                // message response is empty.
                result = JsonConvert.DeserializeObject<ResponseDto>(await response.Content.ReadAsStringAsync()) ??
                         throw new Exception("response is empty");
                return result;
            }

            // For an error status the body is never read, so Messages keeps its default and only
            // the code, for example 404, reaches the caller.
            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception ex)
        {
            // Only the exception message is kept; statusCode is still 500 if no response arrived,
            // or the response's own code if reading or parsing the body failed.
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Posts the paging and search request as a JSON body rather than query parameters, and returns
    /// one page of roles in a PaginatedItemsDto that carries the same status and message fields.
    /// </summary>
    public async Task<PaginatedItemsDto<RoleDto>> GetList(PaginationRequestDto<RoleSearchDto> paginationRequestDto,string? token= null)
    {
        PaginatedItemsDto<RoleDto> result = new PaginatedItemsDto<RoleDto>();
        var statusCode = System.Net.HttpStatusCode.InternalServerError;
        try
        {
            string url = "BasicInformation/Role/GetList";
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization =
                    System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(paginationRequestDto), encoding: System.Text.Encoding.UTF8,
                "application/json");
            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<PaginatedItemsDto<RoleDto>>(await response.Content
                    .ReadAsStringAsync()) ?? throw new Exception("response is empty");
                return result;
            }

            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception ex)
        {
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Fetches one role with a GET; the Guid is written into the path in its default hyphenated
    /// 36-character form.
    /// </summary>
    public async Task<ResponseDto<RoleDto>> GetRoleById(Guid id,string? token= null)
    {
        ResponseDto<RoleDto> result = new ResponseDto<RoleDto>();
        var statusCode = System.Net.HttpStatusCode.InternalServerError;
        try
        {
            string url = $"BasicInformation/Role/GetRoleById/{id}";
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization =
                    System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }
            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<ResponseDto<RoleDto>>(await response.Content.ReadAsStringAsync())
                         ?? throw new Exception("response is empty");
                return result;
            }

            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception ex)
        {
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    public async Task<ResponseDto<RoleDto>> GetRoleByName(string roleName,string? token= null)
    {
        ResponseDto<RoleDto> result = new ResponseDto<RoleDto>();
        var statusCode = System.Net.HttpStatusCode.InternalServerError;
        try
        {
            // roleName is escaped as a single path segment, so a slash or question mark stays part
            // of the name.
            string url = "BasicInformation/Role/GetRoleByName/" + Uri.EscapeDataString(roleName);
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization =
                    System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }

            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<ResponseDto<RoleDto>>(await response.Content
                             .ReadAsStringAsync()) ??
                         throw new Exception("response is empty");
                return result;
            }

            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception ex)
        {
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Posts the new role as JSON; on success the result is the server's reply, including the
    /// RoleDto it returns.
    /// </summary>
    public async Task<ResponseDto<RoleDto>> Insert(InsertRoleDto insertRoleDto,string? token= null)
    {
        ResponseDto<RoleDto> result = new ResponseDto<RoleDto>();
        var statusCode = System.Net.HttpStatusCode.InternalServerError;
        try
        {
            string url = "BasicInformation/Role/Insert";
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization =
                    System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }
            request.Content = new StringContent(JsonConvert.SerializeObject(insertRoleDto), encoding: System.Text.Encoding.UTF8,
                "application/json");
            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<ResponseDto<RoleDto>>(await response.Content
                             .ReadAsStringAsync()) ??
                         throw new Exception("response is empty");
                return result;
            }

            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception ex)
        {
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    public async Task<ResponseDto<RoleDto>> Update(UpdateRoleDto updateRoleDto,string? token= null)
    {
        ResponseDto<RoleDto> result = new ResponseDto<RoleDto>();
        var statusCode = System.Net.HttpStatusCode.InternalServerError;
        try
        {
            string url = "BasicInformation/Role/Update";
            using var request = new HttpRequestMessage(HttpMethod.Put, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization =
                    System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }
            request.Content = new StringContent(JsonConvert.SerializeObject(updateRoleDto), encoding: System.Text.Encoding.UTF8,
                "application/json");

            // PUT to a fixed path, so the role to change is identified only by what updateRoleDto
            // carries in the body.
            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<ResponseDto<RoleDto>>(await response.Content
                             .ReadAsStringAsync()) ??
                         throw new Exception("response is empty");
                return result;
            }

            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception ex)
        {
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
}
