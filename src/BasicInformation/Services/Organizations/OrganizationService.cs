/*
 * Sends organization requests to a remote web API and turns every outcome into a result object, so
 * no exception escapes to the caller. Each method builds a path relative to the base address given
 * to the constructor and sets the Authorization header if a token is given. It then sends GET,
 * POST, PUT or DELETE, with the argument as a JSON body where there is one, and on a success
 * status replaces its result with the deserialized body. A failure status returns a fresh result
 * that carries only that status, and any exception returns its message with the last known status.
 * All methods share one HttpClient, but each sets its Authorization value on its own request, so
 * a later call that passes no token sends none.
 */
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Organizations;
using Pelrovio.PS.Auto.Enumeration.Organizations;

using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net;
using System.Threading.Tasks;

namespace Pelrovio.PS.Auto.BasicInformation.Services.Organizations
{
    public class OrganizationService
    {
        /// <summary>
        /// Created in the constructor and reused by every method. Because it is public and
        /// settable, any replacement must already have a base address, since every request path
        /// here is relative.
        /// </summary>
        public HttpClient _httpClient { get; set; }

        public OrganizationService(string url)
        {
            _httpClient = new HttpClient();
            // new Uri throws for a string that is not an absolute URI. Relative paths resolve by
            // standard URI rules, so a base ending in /api/ keeps the api segment while one ending
            // in /api drops it.
            _httpClient.BaseAddress = new Uri(url);
        }

        public async Task<ResponseDto<OrganizationDto>> GetItemById(Guid id, string? token = null)
        {
            var result = new ResponseDto<OrganizationDto>();
            // Stays 500 unless a response arrives, so a failure before that, such as a connection
            // error, is reported as InternalServerError.
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = $"BasicInformation/Organization/GetItemById/{id}";
                using var request = new HttpRequestMessage(HttpMethod.Get, url);
                // The token is parsed as the whole header value with nothing added, so any scheme
                // prefix must already be part of it, as in "Bearer abc".
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                var httpResponseMessage = await _httpClient.SendAsync(request);
                statusCode = httpResponseMessage.StatusCode;
                // Stored before the body is read so that an exception while reading or
                // deserializing still reports the real status.
                result.HttpStatusCode = statusCode;
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    // On success the result becomes the deserialized body, so its HttpStatusCode
                    // and Messages come from the JSON rather than from the status stored above. A
                    // body that yields null throws here and ends in the catch.
                    result = (JsonConvert.DeserializeObject<ResponseDto<OrganizationDto>>(await httpResponseMessage.Content.ReadAsStringAsync())) ?? throw new Exception("response is empty");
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
                // Messages is replaced by a one-item list holding the exception text, and the
                // result is returned instead of rethrowing.
                result.Messages = new List<string>() { e.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }
        public async Task<PaginatedItemsDto<OrganizationDto>> GetList(PaginationRequestDto<OrganizationSearchDto, OrganizationSortEnum> paginationRequestDto, string? token = null)
        {

            var result = new PaginatedItemsDto<OrganizationDto>();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = "BasicInformation/Organization/GetList";
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                // The whole pagination request object is serialized as the POST body.
                request.Content = new StringContent(JsonConvert.SerializeObject(paginationRequestDto), Encoding.UTF8, "application/json");
                var httpResponseMessage = await _httpClient.SendAsync(request);
                statusCode = httpResponseMessage.StatusCode;
                result.HttpStatusCode = statusCode;
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    // PaginatedItemsDto exposes the same HttpStatusCode and Messages members, so
                    // list failures are reported just as single-record ones are.
                    result = (JsonConvert.DeserializeObject<PaginatedItemsDto<OrganizationDto>>(await httpResponseMessage.Content.ReadAsStringAsync())) ?? throw new Exception("response is empty");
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

        public async Task<ResponseDto> Insert(InsertOrganizationDto insertOrganizationDto, string? token = null)
        {
            var result = new ResponseDto();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try 
            {
                var url = "BasicInformation/Organization/Insert";
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                request.Content = new StringContent(JsonConvert.SerializeObject(insertOrganizationDto), Encoding.UTF8, "application/json");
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

        public async Task<ResponseDto> Update(UpdateOrganizationDto updateOrganizationDto, string? token = null)
        {
            var result = new ResponseDto();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {         
                var url = "BasicInformation/Organization/Update";
                using var request = new HttpRequestMessage(HttpMethod.Put, url);
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                request.Content = new StringContent(JsonConvert.SerializeObject(updateOrganizationDto), Encoding.UTF8, "application/json");
                // Differs from Insert only in its path, its DTO type and its use of PUT.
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

        public async Task<ResponseDto> Delete(Guid id, string? token = null)
        {
            var result = new ResponseDto();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                // The id goes into the path in Guid's default hyphenated 36-character form; no
                // body is sent.
                var url = $"BasicInformation/Organization/Delete/{id}";
                using var request = new HttpRequestMessage(HttpMethod.Delete, url);
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                var httpResponseMessage = await _httpClient.SendAsync(request);
                statusCode = httpResponseMessage.StatusCode;
                result.HttpStatusCode = statusCode;
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    // A success with an empty body, such as 204, yields no result object here, so
                    // it ends in the catch with the success status and an error message.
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
    }
}
