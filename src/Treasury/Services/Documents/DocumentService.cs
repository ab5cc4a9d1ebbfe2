/*
 * Client for the gateway's Treasury document endpoints: storing one document, fetching one by id,
 * and fetching several by a list of ids. Each call uses the shared HttpClient built from the
 * constructor's absolute url and puts an optional token in its own request's Authorization header,
 * and disposes the reply when done. It sends JSON or a path id and wraps the reply in a
 * ResponseDto. That result holds the server's body on success, only the status on a non-success
 * reply, and the exception message when anything throws.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Treasury.Application.Dtos.Documents;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Pelrovio.PS.Auto.Treasury.Services.Documents;

public class DocumentService
{
    /// <summary>
    /// All three methods share this client. A token is set on the one request it is given with, so
    /// calls made without a token send none.
    /// </summary>
    public HttpClient _httpClient { get; set; }

    public DocumentService(string url)
    {
        _httpClient = new HttpClient();
        _httpClient.BaseAddress = new Uri(url);
    }

    /// <summary>
    /// Serializes the whole InsertDocumentDto, including Src. Newtonsoft.Json writes the byte array
    /// as base64, so the body is about a third larger than the file: 3 MB of bytes become about 4
    /// MB of text.
    /// </summary>
    public async Task<ResponseDto<string>> Insert(InsertDocumentDto insertDocumentDto,string? token=null)
    {
        ResponseDto<string> result = new ResponseDto<string>();
        // Stays InternalServerError when no response arrives, so a timeout or refused connection
        // reports 500.
        HttpStatusCode httpStatusCode = HttpStatusCode.InternalServerError;

        try
        {
            var requestURL = "Treasury/Document/Insert";

            using var request = new HttpRequestMessage(HttpMethod.Post, requestURL);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(insertDocumentDto), Encoding.UTF8, "application/json");

            using var response = await _httpClient.SendAsync(request);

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
    /// Sends a GET with the id in the path. A Guid formats as hex digits and hyphens, so it needs
    /// no escaping.
    /// </summary>
    public async Task<ResponseDto<DocumentDto>> GetItemById(Guid id,string? token=null)
    {
        ResponseDto<DocumentDto> result = new ResponseDto<DocumentDto>();
        HttpStatusCode httpStatusCode = HttpStatusCode.InternalServerError;

        try
        {
            var requestURL = $"Treasury/Document/GetItemById/{id}";

            using var request = new HttpRequestMessage(HttpMethod.Get, requestURL);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            using var response = await _httpClient.SendAsync(request);

            httpStatusCode = response.StatusCode;
            result.HttpStatusCode = httpStatusCode;

            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<ResponseDto<DocumentDto>>(await response.Content.ReadAsStringAsync()) ?? throw new Exception("response is empty");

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
    /// Sends the ids as a JSON array in a POST body, so two ids become an array of two strings and
    /// an empty list sends []. The server's list comes back on success.
    /// </summary>
    public async Task<ResponseDto<List<DocumentDto>>> GetList(List<Guid> ids,string? token =null)
    {
        ResponseDto<List<DocumentDto>> result = new ResponseDto<List<DocumentDto>>();
        HttpStatusCode httpStatusCode = HttpStatusCode.InternalServerError;

        try
        {
            var requestURL = $"Treasury/Document/GetList";

            using var request = new HttpRequestMessage(HttpMethod.Post, requestURL);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(ids), Encoding.UTF8, "application/json");

            using var response = await _httpClient.SendAsync(request);

            httpStatusCode = response.StatusCode;
            result.HttpStatusCode = httpStatusCode;

            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<ResponseDto<List<DocumentDto>>>(await response.Content.ReadAsStringAsync()) ?? throw new Exception("response is empty");

                return result;
            }

            // Non-success statuses return without reading the body, so Messages stays as the new
            // ResponseDto built it.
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
