/*
 * Calls the remote web API to insert, update, fetch, delete and list KeepingLocation records,
 * returning each outcome as a result object with the HTTP status rather than throwing. The
 * constructor fixes the base address on one HttpClient that every method reuses. Each method sets
 * the Authorization header when a token is given, sends its request, and then either deserializes
 * the success body into the result or returns the status alone. Unlike the other two services, the
 * list call's pagination type takes only a search type argument, and the single-record call uses
 * the GetItem path.
 */
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Locations;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Pelrovio.PS.Auto.BasicInformation.Services.KeepingLocations
{
    public class KeepingLocationService
    {
        /// <summary>
        /// Shared by every call; each call puts its token on its own request, so a call without a
        /// token sends no Authorization header.
        /// </summary>
        public HttpClient _httpClient { get; set; }

        public KeepingLocationService(string url)
        {
            _httpClient = new HttpClient();
            // Must be absolute or the constructor throws. Keep a trailing slash so the relative
            // BasicInformation paths extend its last segment instead of replacing it.
            _httpClient.BaseAddress = new Uri(url);
        }

        public async Task<ResponseDto> Insert(InsertKeepingLocationDto insertKeepingLocationDto, string? token = null)
        {
            var result = new ResponseDto();
            // Starting value reported by the catch when no response was received, for example when
            // the host cannot be reached.
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = "BasicInformation/KeepingLocation/Insert";
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                // string.IsNullOrEmpty makes an empty token behave like null: the request goes out
                // with no Authorization header.
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                // Newtonsoft's default settings write C# property names as they are, and the
                // content type goes out as application/json with charset utf-8.
                request.Content = new StringContent(JsonConvert.SerializeObject(insertKeepingLocationDto), Encoding.UTF8, "application/json");
                var httpResponseMessage = await _httpClient.SendAsync(request);
                statusCode = httpResponseMessage.StatusCode;
                result.HttpStatusCode = statusCode;
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    // ?? throw turns a null deserialization into an exception so the catch records
                    // it. The caller then sees the success status together with the message
                    // "response is empty".
                    result = (JsonConvert.DeserializeObject<ResponseDto>(await httpResponseMessage.Content.ReadAsStringAsync())) ?? throw new Exception("response is empty");
                    return result;
                }
                else
                {
                    result.HttpStatusCode = httpResponseMessage.StatusCode;
                    return result;
                }
            }
            catch (Exception e)
            {
                // Messages is replaced, not appended to, so only this exception's text comes back.
                result.Messages = new List<string>() { e.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }

        public async Task<ResponseDto> Update(UpdateKeepingLocationDto updateKeepingLocationDto, string? token = null)
        {
            var result = new ResponseDto();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = "BasicInformation/KeepingLocation/Update";
                using var request = new HttpRequestMessage(HttpMethod.Put, url);
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                request.Content = new StringContent(JsonConvert.SerializeObject(updateKeepingLocationDto), Encoding.UTF8, "application/json");
                // Sent with PUT; the other steps match Insert.
                var httpResponseMessage = await _httpClient.SendAsync(request);
                statusCode = httpResponseMessage.StatusCode;
                result.HttpStatusCode = statusCode;
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    result = (JsonConvert.DeserializeObject<ResponseDto>(await httpResponseMessage.Content.ReadAsStringAsync())) ?? throw new Exception("response is empty");
                    return result;
                }
                else
                {
                    result.HttpStatusCode = httpResponseMessage.StatusCode;
                    return result;
                }
            }
            catch (Exception e)
            {
                result.Messages = new List<string>() { e.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }

        public async Task<ResponseDto<KeepingLocationDto>> GetItem(Guid id, string? token = null)
        {
            var result = new ResponseDto<KeepingLocationDto>();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                // This service fetches one record through a GetItem path, while the other two
                // services use GetItemById.
                var url = $"BasicInformation/KeepingLocation/GetItem/{id}";
                using var request = new HttpRequestMessage(HttpMethod.Get, url);
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                var httpResponseMessage = await _httpClient.SendAsync(request);
                statusCode = httpResponseMessage.StatusCode;
                result.HttpStatusCode = statusCode;
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    // From here on, the result's status and messages come from the returned JSON,
                    // not from the response status written above.
                    result = (JsonConvert.DeserializeObject<ResponseDto<KeepingLocationDto>>(await httpResponseMessage.Content.ReadAsStringAsync())) ?? throw new Exception("response is empty");
                    return result;
                }
                else
                {
                    result.HttpStatusCode = httpResponseMessage.StatusCode;
                    return result;
                }
            }
            catch (Exception e)
            {
                result.Messages = new List<string>() { e.Message };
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
                var url = $"BasicInformation/KeepingLocation/Delete/{id}";
                using var request = new HttpRequestMessage(HttpMethod.Delete, url);
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                // Nothing is sent in the body; the id in the path is the only input.
                var httpResponseMessage = await _httpClient.SendAsync(request);
                statusCode = httpResponseMessage.StatusCode;
                result.HttpStatusCode = statusCode;
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    result = (JsonConvert.DeserializeObject<ResponseDto>(await httpResponseMessage.Content.ReadAsStringAsync())) ?? throw new Exception("response is empty");
                    return result;
                }
                else
                {
                    result.HttpStatusCode = httpResponseMessage.StatusCode;
                    return result;
                }
            }
            catch (Exception e)
            {
                result.Messages = new List<string>() { e.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }


        /// <summary>
        /// The pagination type here takes a single type argument, the search DTO, and no sort type.
        /// </summary>
        public async Task<PaginatedItemsDto<KeepingLocationDto>> GetList(PaginationRequestDto<KeepingLocationSearchDto> paginationRequestDto, string? token = null)
        {

            var result = new PaginatedItemsDto<KeepingLocationDto>();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = "BasicInformation/KeepingLocation/GetList";
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                // The paged request goes out as a JSON POST body, so every filter it holds travels
                // in the body rather than in the URL.
                request.Content = new StringContent(JsonConvert.SerializeObject(paginationRequestDto), Encoding.UTF8, "application/json");
                var httpResponseMessage = await _httpClient.SendAsync(request);
                statusCode = httpResponseMessage.StatusCode;
                result.HttpStatusCode = statusCode;
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    // A non-success status skips this line, and the fresh page object comes back
                    // with only its status set by this code.
                    result = (JsonConvert.DeserializeObject<PaginatedItemsDto<KeepingLocationDto>>(await httpResponseMessage.Content.ReadAsStringAsync())) ?? throw new Exception("response is empty");
                    return result;
                }
                else
                {
                    result.HttpStatusCode = httpResponseMessage.StatusCode;
                    return result;
                }
            }
            catch (Exception e)
            {
                result.Messages = new List<string>() { e.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }
    }
}
