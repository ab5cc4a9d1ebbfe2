/*
 * Uploads one file to the file store by posting an InsertContentDto as JSON and returns the
 * server's ResponseDto<string>. Each instance keeps one HttpClient whose base address comes from
 * the constructor, and a token passed to Insert is sent with that request alone. Insert never
 * throws: an exception comes back as a result holding its message and a status code, which is
 * InternalServerError when no response arrived, and a non-success reply with its status alone.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http.Headers;
using System.Text;

namespace Pelrovio.PS.Auto.FileManager.Services.Contents
{
    public class ContentService
    {
        public HttpClient _httpClient { get; set; }

        public ContentService(string url)
        {
            this._httpClient = new HttpClient();
            this._httpClient.BaseAddress = new Uri(url);
        }

        public async Task<ResponseDto<string>> Insert(InsertContentDto insertContentDto, string? token = null)
        {
            var result = new ResponseDto<string>();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = "FileManager/Content/Insert";
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                if (!string.IsNullOrEmpty(token))
                    request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);

                request.Content = new StringContent(JsonConvert.SerializeObject(insertContentDto), Encoding.UTF8, "application/json");
                var response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var textContent = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto<string>>(textContent) ?? throw new Exception("response is empty");
                    return result;
                }
                result.HttpStatusCode = response.StatusCode;
                return result;
            }
            catch (Exception exception)
            {
                result.Messages = new List<string> { exception.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }
    }
}
