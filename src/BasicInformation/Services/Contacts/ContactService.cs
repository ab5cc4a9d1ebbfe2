/*
 * Carries out contact lookups, paged lists, inserts, updates and deletes against the remote web
 * API, as the implementation of IContactService. Each call follows one order: set the
 * Authorization header when a token is given, send the request on the shared HttpClient, record
 * the status, and deserialize the body only when that status signals success. Nothing is thrown to
 * the caller: a failing status or an exception comes back inside the returned result, so callers
 * must check HttpStatusCode and Messages.
 */
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Contacts;
using Pelrovio.PS.Auto.Enumeration.Contacts;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Pelrovio.PS.Auto.BasicInformation.Services.Contacts
{
    public class ContactService : IContactService
    {
        /// <summary>
        /// One client for the whole life of the service. Its base address applies to every request;
        /// a token goes on the one request it is given with.
        /// </summary>
        public HttpClient _httpClient { get; set; }

        public ContactService(string url)
        {
            _httpClient = new HttpClient();
            // The url must be an absolute URI, or new Uri throws before the service exists.
            _httpClient.BaseAddress = new Uri(url);
        }

        public async Task<ResponseDto<ContactDto>> GetItemById(Guid id, string? token = null)
        {
            var result = new ResponseDto<ContactDto>();
            // Remains 500 when no response arrives. For example, a request that exceeds
            // HttpClient's default 100-second timeout throws, and the catch returns 500 with the
            // exception's message.
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = $"BasicInformation/Contact/GetItemById/{id}";
                using var request = new HttpRequestMessage(HttpMethod.Get, url);
                // The header is set on this request alone, so a call with token A followed by a
                // call with no token sends no header. A token with its scheme, such as "Bearer A",
                // is parsed into both parts.
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                var httpResponseMessage = await _httpClient.SendAsync(request);
                statusCode = httpResponseMessage.StatusCode;
                // Trace of a 404: the status is stored here, the success check fails, and the
                // caller gets a result with HttpStatusCode 404 and no messages from this code.
                result.HttpStatusCode = statusCode;
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    // The body's own HttpStatusCode replaces the one just stored. When the JSON
                    // omits it, the value is whatever a freshly built ResponseDto holds.
                    result = (JsonConvert.DeserializeObject<ResponseDto<ContactDto>>(await httpResponseMessage.Content.ReadAsStringAsync())) ?? throw new Exception("response is empty");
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
                // Catches network, timeout and deserialization errors alike. statusCode is either
                // the default 500 or the status of a response that did arrive.
                result.Messages = new List<string>() { e.Message };
                result.HttpStatusCode = statusCode;
                return result;
            }
        }
        public async Task<PaginatedItemsDto<ContactDto>> GetList(PaginationRequestDto<ContactSearchDto, ContactSortEnum> paginationRequestDto, string? token = null)
        {

            var result = new PaginatedItemsDto<ContactDto>();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = "BasicInformation/Contact/GetList";
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                // The whole pagination request, with its search and sort type arguments, is
                // serialized as the POST body.
                request.Content = new StringContent(JsonConvert.SerializeObject(paginationRequestDto), Encoding.UTF8, "application/json");
                var httpResponseMessage = await _httpClient.SendAsync(request);
                statusCode = httpResponseMessage.StatusCode;
                result.HttpStatusCode = statusCode;
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    // A page is returned only on success; otherwise the fresh PaginatedItemsDto
                    // comes back with just the status set here.
                    result = (JsonConvert.DeserializeObject<PaginatedItemsDto<ContactDto>>(await httpResponseMessage.Content.ReadAsStringAsync())) ?? throw new Exception("response is empty");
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

        public async Task<ResponseDto> Insert(InsertContactDto insertContactDto, string? token = null)
        {
            var result = new ResponseDto();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = "BasicInformation/Contact/Insert";
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                // The body is UTF-8 JSON built from the insert DTO with Newtonsoft's default
                // settings.
                request.Content = new StringContent(JsonConvert.SerializeObject(insertContactDto), Encoding.UTF8, "application/json");
                var httpResponseMessage = await _httpClient.SendAsync(request);
                statusCode = httpResponseMessage.StatusCode;
                result.HttpStatusCode = statusCode;
                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    // A success with an empty body ends in the catch, carrying the success status
                    // and an error message rather than a result from the server.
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

        public async Task<ResponseDto> Update(UpdateContactDto updateContactDto, string? token = null)
        {
            var result = new ResponseDto();
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            try
            {
                var url = "BasicInformation/Contact/Update";
                using var request = new HttpRequestMessage(HttpMethod.Put, url);
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                request.Content = new StringContent(JsonConvert.SerializeObject(updateContactDto), Encoding.UTF8, "application/json");
                // Same steps as Insert, but sent with PUT.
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
                // Messages becomes a one-item list, and anything previously in it is dropped.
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
                // The id is written into the path in hyphenated form. DELETE sends no body but
                // still expects JSON back on success.
                var url = $"BasicInformation/Contact/Delete/{id}";
                using var request = new HttpRequestMessage(HttpMethod.Delete, url);
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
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
    }
}
