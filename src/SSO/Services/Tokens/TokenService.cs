/*
 * Client for the gateway's SSO token endpoints: getting an SSO key, issuing a token, refreshing
 * it, checking revocation and revoking. Each method builds a relative path against the
 * constructor's base URL and may put a token in the Authorization header of its own request to the
 * one shared HttpClient. It then sends the request and turns any outcome into a ResponseDto. On success the
 * server's body replaces the result. On a non-success status the result carries only that status,
 * and on an exception it carries the exception message and the last known status.
 */
using Pelrovio.PS.Auto.SSO.Application.Dtos.Tokens;
using Pelrovio.Library.Dtos.Response;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Pelrovio.PS.Auto.SSO.Services.Tokens;

public class TokenService
{
    /// <summary>
    /// The client is public and settable. Every method sends through it, but sets its token on its
    /// own request, so a header given to one call is not present on the next.
    /// </summary>
    public HttpClient _httpClient { get; set; }

    public TokenService(string url)
    {
        _httpClient = new HttpClient();
        _httpClient.BaseAddress = new Uri(url);
    }

    /// <summary>
    /// Sends a DELETE with no body. The token being checked travels only in the Authorization
    /// header, so a call without a token sends none.
    /// </summary>
    public async Task<ResponseDto> CheckTokenRevoked(string? token=null)
    {
        ResponseDto result = new ResponseDto();
        // Stays InternalServerError when no response arrives, for example on a timeout, so that
        // case reports 500.
        var httpStatusCode = HttpStatusCode.InternalServerError;

        try
        {
            string requestURL = $"SSO/Token/CheckTokenRevoked";

            using var request = new HttpRequestMessage(HttpMethod.Delete, requestURL);
            if (!string.IsNullOrEmpty(token))
            {
                // Parse takes the token as the whole header value, so a raw token goes out with no
                // Bearer prefix, unlike in MessageService, and "Bearer abc" keeps its scheme.
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            var response = await _httpClient.SendAsync(request);

            httpStatusCode = response.StatusCode;
            result.HttpStatusCode = httpStatusCode;

            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<ResponseDto>(await response.Content.ReadAsStringAsync()) ?? throw new Exception("response is empty");

                return result;
            }

            // Reached only for non-success statuses. The body is not read, so Messages stays as
            // the new ResponseDto built it.
            result.HttpStatusCode = response.StatusCode;

            return result;

        }
        catch (Exception ex)
        {
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = httpStatusCode;
            return result;
        }
    }

    /// <summary>
    /// The refresh token is inserted into the GET path unescaped, so it must not contain characters
    /// such as / or ? that would change which URL is requested.
    /// </summary>
    public async Task<ResponseDto<TokenDto>> GenerateRefreshToken(string refreshToken,string? token = null)
    {
        ResponseDto<TokenDto> result = new ResponseDto<TokenDto>();
        HttpStatusCode httpStatusCode = HttpStatusCode.InternalServerError;

        try
        {
            var requestURL = $"SSO/Token/GenerateRefreshToken/{refreshToken}";

            using var request = new HttpRequestMessage(HttpMethod.Get, requestURL);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            var response = await _httpClient.SendAsync(request);

            httpStatusCode = response.StatusCode;
            result.HttpStatusCode = httpStatusCode;

            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<ResponseDto<TokenDto>>(await response.Content.ReadAsStringAsync()) ?? throw new Exception("response is empty");

                return result;
            }

            result.HttpStatusCode = response.StatusCode;

            return result;

        }
        catch (Exception ex)
        {
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = httpStatusCode;
            return result;
        }
    }

    /// <summary>
    /// Posts the credentials as JSON. With the default null argument, Newtonsoft.Json writes the
    /// literal null as the body.
    /// </summary>
    public async Task<ResponseDto<string>> GenerateSSOKey(GenerateSSOKeyDto? generateSSOKeyDto = null, string? token = null)
    {
        ResponseDto<string> result = new ResponseDto<string>();
        var httpStatusCode = HttpStatusCode.InternalServerError;

        try
        {
            var requestURL = $"SSO/Token/GenerateSSOKey";

            using var request = new HttpRequestMessage(HttpMethod.Post, requestURL);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(generateSSOKeyDto), Encoding.UTF8, "application/json");

            var response = await _httpClient.SendAsync(request);

            httpStatusCode = response.StatusCode;
            result.HttpStatusCode = httpStatusCode;

            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<ResponseDto<string>>(await response.Content.ReadAsStringAsync()) ?? throw new Exception("response is empty");

                return result;
            }

            result.HttpStatusCode = response.StatusCode;

            return result;

        }
        catch (Exception ex)
        {
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = httpStatusCode;
            return result;
        }
    }

    /// <summary>
    /// Every field of the posted DTO is optional here, so the server decides which combination it
    /// accepts. On success the result holds the server's TokenDto.
    /// </summary>
    public async Task<ResponseDto<TokenDto>> GenerateToken(GenerateTokenDto generateTokenDto, string? token = null)
    {
        ResponseDto<TokenDto> result = new ResponseDto<TokenDto>();
        var httpStatusCode = HttpStatusCode.InternalServerError;

        try
        {
            var requestURL = $"SSO/Token/GenerateToken";

            using var request = new HttpRequestMessage(HttpMethod.Post, requestURL);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(generateTokenDto), Encoding.UTF8, "application/json");

            var response = await _httpClient.SendAsync(request);

            httpStatusCode = response.StatusCode;
            result.HttpStatusCode = httpStatusCode;

            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<ResponseDto<TokenDto>>(await response.Content.ReadAsStringAsync()) ?? throw new Exception("response is empty");

                return result;
            }

            result.HttpStatusCode = response.StatusCode;

            return result;

        }
        catch (Exception ex)
        {
            // A failure after a response arrived, such as a success status with a body that parses
            // to null, keeps that response's status code here.
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = httpStatusCode;
            return result;
        }
    }

    /// <summary>
    /// Sends the token pair with PUT. Success or failure shows only in the returned status and
    /// messages; the method does not throw.
    /// </summary>
    public async Task<ResponseDto> Revoke(RevokeTokenDto revokeTokenDto, string? token = null)
    {
        ResponseDto result = new ResponseDto();
        HttpStatusCode httpStatusCode = HttpStatusCode.InternalServerError;

        try
        {
            string requestURL = $"SSO/Token/Revoke";

            using var request = new HttpRequestMessage(HttpMethod.Put, requestURL);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(revokeTokenDto), Encoding.UTF8, "application/json");

            var response = await _httpClient.SendAsync(request);

            httpStatusCode = response.StatusCode;
            result.HttpStatusCode = httpStatusCode;

            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<ResponseDto>(await response.Content.ReadAsStringAsync()) ?? throw new Exception("response is empty");

                return result;
            }

            result.HttpStatusCode = response.StatusCode;

            return result;

        }
        catch (Exception ex)
        {
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = httpStatusCode;
            return result;
        }
    }
}
