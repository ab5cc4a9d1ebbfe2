/*
 * Talks to the work-item REST endpoints under Core/Work to insert, search page by page, fetch by
 * id, update and delete. Every method follows the same path: attach the optional token, send the
 * request through the shared HttpClient, and on a success code replace the default result with the
 * JSON body. On any other code it returns an empty result holding only the status. No method
 * throws: an exception becomes a single message plus the last status seen.
 */
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Core.Application.Dtos.Works;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http.Headers;
using System.Text;

namespace Pelrovio.PS.Auto.Core.Services.Works
{
    public class WorkService
    {
        /// <summary>
        /// Public and settable, and every method reads its BaseAddress and DefaultRequestHeaders,
        /// so any change to it affects all later calls on this instance.
        /// </summary>
        public HttpClient _httpClient { get; set; }

        /// <summary>
        /// The url must be absolute or the Uri constructor throws. Request paths are relative, so a
        /// base ending in /api without a trailing slash loses that segment when Core/Work/Insert is
        /// joined, while one ending in /api/ keeps it.
        /// </summary>
        public WorkService(string url)
        {
            this._httpClient = new HttpClient();
            this._httpClient.BaseAddress = new Uri(url);
        }

        public async Task<ResponseDto> Insert(InsertWorkDto insertWorkDto, string? token = null)
        {
            var result = new ResponseDto();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = $"Core/Work/Insert";
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                // The header is set on this request alone, so a later request without a token
                // sends none, and concurrent calls with different tokens each send their own.
                if (!string.IsNullOrEmpty(token))
                    request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);

                request.Content = new StringContent(JsonConvert.SerializeObject(insertWorkDto), Encoding.UTF8, "application/json");
                var response = await _httpClient.SendAsync(request);
                // Recording the status before reading the body means a failure while reading or
                // deserialising is reported with the real response code, not InternalServerError.
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var textContent = await response.Content.ReadAsStringAsync();
                    // The body replaces the whole result, so the status set just above survives
                    // only if the body carries one. A body that parses to null, such as an empty
                    // one, throws here and is caught, giving "response is empty" with the response
                    // code.
                    result = JsonConvert.DeserializeObject<ResponseDto>(textContent) ?? throw new Exception("response is empty");
                    return result;
                }
                // Non-success bodies are not read, so any error text the server sent is dropped
                // and Messages stays as constructed.
                result.HttpStatusCode = response.StatusCode;
                return result;
            }
            catch (Exception exception)
            {
                // A timeout or connection failure throws before statusCode is assigned, so the
                // result reports InternalServerError with the exception's message; Messages is
                // replaced, not appended to.
                result.Messages = new List<string> { exception.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }

        /// <summary>
        /// Search criteria and paging travel in the request body, which is why listing uses POST.
        /// The page comes back as PaginatedItemsDto, which carries its own Messages and
        /// HttpStatusCode.
        /// </summary>
        public async Task<PaginatedItemsDto<WorkDto>> GetList(PaginationRequestDto<WorkSearchDto> paginationRequestDto, string? token = null)
        {
            var result = new PaginatedItemsDto<WorkDto>();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = $"Core/Work/GetList";
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                if (!string.IsNullOrEmpty(token))
                    request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);

                request.Content = new StringContent(JsonConvert.SerializeObject(paginationRequestDto), Encoding.UTF8, "application/json");
                var response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var textContent = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<PaginatedItemsDto<WorkDto>>(textContent) ?? throw new Exception("response is empty");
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

        public async Task<ResponseDto<WorkDto>> GetItem(Guid id, string? token = null)
        {
            var result = new ResponseDto<WorkDto>();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                // The Guid goes into the path in its default hyphenated form, and no body is sent.
                var url = $"Core/Work/GetItem/{id}";
                using var request = new HttpRequestMessage(HttpMethod.Get, url);
                if (!string.IsNullOrEmpty(token))
                    request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);

                var response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var textContent = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto<WorkDto>>(textContent) ?? throw new Exception("response is empty");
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

        public async Task<ResponseDto> Update(UpdateWorkDto updateWorkDto, string? token = null)
        {
            var result = new ResponseDto();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = $"Core/Work/Update";
                using var request = new HttpRequestMessage(HttpMethod.Put, url);
                if (!string.IsNullOrEmpty(token))
                    request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);

                request.Content = new StringContent(JsonConvert.SerializeObject(updateWorkDto), Encoding.UTF8, "application/json");
                // Update uses PUT, while Insert and GetList use POST.
                var response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var textContent = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto>(textContent) ?? throw new Exception("response is empty");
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

        public async Task<ResponseDto> Delete(Guid id, string? token = null)
        {
            var result = new ResponseDto();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = $"Core/Work/Delete/{id}";
                using var request = new HttpRequestMessage(HttpMethod.Delete, url);
                if (!string.IsNullOrEmpty(token))
                    request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);

                // Even on success the body is deserialised, so a 204 with no content ends in the
                // catch with "response is empty" and status 204.
                var response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var textContent = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto>(textContent) ?? throw new Exception("response is empty");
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
