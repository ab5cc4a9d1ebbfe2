/*
 * Reads and adds system configuration entries through the same remote API, using the same pattern
 * as the user service: build a relative path, optionally set the request's Authorization header,
 * send, and map the reply or any exception into a response DTO. A token passed to one call is
 * sent with that call alone. GetList and GetItem use GET, and Insert uses POST
 * with a JSON body.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.SystemConfigurations;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http.Headers;
using System.Text;

namespace Pelrovio.PS.Auto.BasicInformation.Services.SystemConfigurations;

public class SystemConfigurationService(string url)
{
    /// <summary>
    /// The url must be an absolute URI. It should end with a slash, otherwise its last segment is
    /// replaced when the relative paths are resolved.
    /// </summary>
    public HttpClient _httpClient { get; set; } = new HttpClient { BaseAddress = new Uri(url) };
    public async Task<ResponseDto<List<SystemConfigurationDto>>> GetList(string? token = null)
    {
        var result = new ResponseDto<List<SystemConfigurationDto>>();
        // Stays at 500 when the exception comes before a response, for example a connection
        // failure.
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            var url = "BasicInformation/SystemConfiguration/GetList";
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
                // The server's JSON replaces the whole result, including its status code field,
                // and a JSON null body becomes the message "response is empty".
                result = JsonConvert.DeserializeObject<ResponseDto<List<SystemConfigurationDto>>>(responseString) ?? throw new Exception("response is empty");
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
    public async Task<ResponseDto<SystemConfigurationDto>> GetItem(string key, string? token = null)
    {
        var result = new ResponseDto<SystemConfigurationDto>();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            // The $ prefix has no placeholders, so the path is the literal followed by key, escaped
            // as one path segment. An empty key yields a path that ends in a slash.
            var url = $"BasicInformation/SystemConfiguration/GetItem/" + Uri.EscapeDataString(key);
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
                result = JsonConvert.DeserializeObject<ResponseDto<SystemConfigurationDto>>(responseString) ?? throw new Exception("response is empty");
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
    /// The non-generic ResponseDto carries no entry data, so the caller learns only the status and
    /// any messages.
    /// </summary>
    public async Task<ResponseDto> Insert(InsertSystemConfigurationDto insertSystemConfigurationDto, string? token = null)
    {
        var result = new ResponseDto();
        var statusCode = HttpStatusCode.InternalServerError;
        try
        {
            var url = "BasicInformation/SystemConfiguration/Insert";
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }
            request.Content = new StringContent(JsonConvert.SerializeObject(insertSystemConfigurationDto), Encoding.UTF8, "application/json");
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
            // Exceptions from header setup, sending, reading and parsing all end here. Status 500
            // means none of them got a response; any other status came from the reply.
            result.Messages = [e.Message];
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
}
