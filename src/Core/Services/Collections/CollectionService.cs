/*
 * Calls the core service's collection endpoints to fetch, list, insert, update and delete
 * collections, read a collection's workflow, and ask whether a photographer or an owner has any
 * collection. Each method optionally writes the token into its own request's Authorization
 * header, sends a JSON body or a route id, and parses the body only on a 2xx status.
 * Errors stay inside the returned DTO: a non-2xx code comes back as the status alone, and an
 * exception as its message plus the last known status, or 500 if no response arrived. For the
 * yes-or-no checks, the status, not the boolean alone, tells an answer from a failed call.
 */
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Application.Dtos._Shared;
using Pelrovio.PS.Auto.Core.Application.Dtos.Collections;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Pelrovio.PS.Auto.Core.Services.Collections
{
    public class CollectionService
    {
        #region ctor
        /// <summary>
        /// Built once in the constructor and never rebuilt; each method sets its token on its own
        /// request, so no Authorization header carries over to a later method.
        /// </summary>
        public HttpClient _httpClient { get; set; }
        public CollectionService(string url)
        {
            // Throws at construction for a null or relative url. Routes such as
            // Core/Collection/GetItem are relative, so a base that should keep its last path
            // segment must end with a slash.
            _httpClient = new HttpClient
            {
                BaseAddress = new Uri(url)
            };
        }
        #endregion

        #region query

        /// <summary>
        /// GETs one collection by id. Only a 2xx body is parsed, so for a 404 the caller gets a new
        /// ResponseDto&lt;CollectionDto&gt; holding just that code.
        /// </summary>
        public async Task<ResponseDto<CollectionDto>> GetItem(Guid id, string? token = null)
        {
            ResponseDto<CollectionDto> result = new ResponseDto<CollectionDto>();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                string url = $"Core/Collection/GetItem/{id}";
                using var request = new HttpRequestMessage(HttpMethod.Get, url);
                if (!string.IsNullOrEmpty(token)) { request.Headers.Authorization = AuthenticationHeaderValue.Parse(token); }
                var response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    // Swapping in the parsed object drops the code stored on the local result a
                    // line earlier, so the returned status is whatever the body reports.
                    result = JsonConvert.DeserializeObject<ResponseDto<CollectionDto>>(responseString) ?? throw new Exception("response is empty");
                    return result;
                }
                else
                {
                    result.HttpStatusCode = response.StatusCode;
                }
            }
            catch (Exception ex)
            {
                // statusCode is still 500 when the exception came before any response, such as an
                // unreachable host. If it came while reading or parsing the body, statusCode holds
                // the real code, for example 200.
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
            }
            return result;
        }

        #endregion
        #region command
         /// <summary>
         /// DELETEs by id, but success still needs a JSON body. A 2xx reply with an empty body is
         /// turned by the throw into that 2xx status plus the message "response is empty", rather
         /// than a message-free result.
         /// </summary>
         public async Task<ResponseDto> Delete(Guid id, string? token = null)
        {
            ResponseDto result = new ResponseDto();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                string url = $"Core/Collection/Delete/{id}";
                using var request = new HttpRequestMessage(HttpMethod.Delete, url);
                if (!string.IsNullOrEmpty(token)) { request.Headers.Authorization = AuthenticationHeaderValue.Parse(token); }
                HttpResponseMessage response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto>(responseString) ?? throw new Exception("response is empty");
                    return result;
                }
                else result.HttpStatusCode = response.StatusCode;
            }
            catch (Exception ex)
            {
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
            }
            return result;

        }

        /// <summary>
        /// POSTs the paging request with a CollectionSearchDto filter, which is serialized inside
        /// the page request rather than sent as query parameters. On success, control falls through
        /// to the final return.
        /// </summary>
        public async Task<PaginatedItemsDto<CollectionDto>> GetList(PaginationRequestDto<CollectionSearchDto> paginationRequestDto, string? token = null)
        {
            PaginatedItemsDto<CollectionDto> result = new PaginatedItemsDto<CollectionDto>();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                string url = "Core/Collection/GetList";
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                request.Content = new StringContent(JsonConvert.SerializeObject(paginationRequestDto), Encoding.UTF8, "application/json");
                var response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    // The paging fields and items all come from the body. A literal null body
                    // makes DeserializeObject return null, which the throw turns into a message.
                    result = JsonConvert.DeserializeObject<PaginatedItemsDto<CollectionDto>>(responseString) ?? throw new Exception("response is empty");
                }
                else result.HttpStatusCode = response.StatusCode;
            }
            catch (Exception ex)
            {
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
            }
            return result;
        }

        /// <summary>
        /// POSTs InsertCollectionDto as is, with no local validation. Missing or bad fields are
        /// therefore judged by the service and reach the caller only as a non-2xx status.
        /// </summary>
        public async Task<ResponseDto> Insert(InsertCollectionDto insertCollectionDto, string? token = null)
        {
            ResponseDto result = new ResponseDto();
            var statusCode = HttpStatusCode.InternalServerError;

            try
            {
                string url = "Core/Collection/Insert";
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                if (!string.IsNullOrEmpty(token)) { request.Headers.Authorization = AuthenticationHeaderValue.Parse(token); }
                request.Content = new StringContent(JsonConvert.SerializeObject(insertCollectionDto), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto>(responseString) ?? throw new Exception("response is empty");
                    return result;
                }
                else result.HttpStatusCode = response.StatusCode;
            }
            catch (Exception ex)
            {
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
            }
            return result;
        }

        /// <summary>
        /// PUTs the whole UpdateCollectionDto to Core/Collection/Update, with the same error
        /// handling as Insert.
        /// </summary>
        public async Task<ResponseDto> Update(UpdateCollectionDto updateCollectionDto, string? token = null)
        {
            ResponseDto result = new ResponseDto();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                string url = $"Core/Collection/Update";
                using var request = new HttpRequestMessage(HttpMethod.Put, url);
                if (!string.IsNullOrEmpty(token)) { request.Headers.Authorization = AuthenticationHeaderValue.Parse(token); }
                request.Content = new StringContent(JsonConvert.SerializeObject(updateCollectionDto), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto>(responseString) ?? throw new Exception("response is empty");
                    return result;
                }
                else result.HttpStatusCode = response.StatusCode;
            }
            catch (Exception ex)
            {
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
            }
            return result;
        }

        /// <summary>
        /// POSTs WorkFlowRequestDto and parses the body into a list of WorkFlowDto, a different
        /// element type from the project workflow call.
        /// </summary>
        public async Task<ResponseDto<List<WorkFlowDto>>> GetWorkFlow(WorkFlowRequestDto workFlowRequestDto, string? token = null)
        {
            ResponseDto<List<WorkFlowDto>> result = new ResponseDto<List<WorkFlowDto>>();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                string url = "Core/Collection/GetWorkFlow";
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                if (!string.IsNullOrEmpty(token)) { request.Headers.Authorization = AuthenticationHeaderValue.Parse(token); }
                request.Content = new StringContent(JsonConvert.SerializeObject(workFlowRequestDto), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto<List<WorkFlowDto>>>(responseString) ?? throw new Exception("response is empty");
                    return result;
                }
                else result.HttpStatusCode = response.StatusCode;
            }
            catch (Exception ex)
            {
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
            }
            return result;
        }

        /// <summary>
        /// GETs Core/Collection/PhotographerHasCollection/{photographerId}. For a 2xx reply, the
        /// answer is the boolean inside the parsed ResponseDto&lt;bool&gt;; for any other outcome,
        /// this method leaves it unset.
        /// </summary>
        public async Task<ResponseDto<bool>> PhotographerHasCollection(Guid photographerId, string? token = null)
        {
            ResponseDto<bool> result = new ResponseDto<bool>();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                // Guid.Empty is not rejected here and goes to the service like any other id.
                string url = $"Core/Collection/PhotographerHasCollection/{photographerId}";
                using var request = new HttpRequestMessage(HttpMethod.Get, url);
                if (!string.IsNullOrEmpty(token)) { request.Headers.Authorization = AuthenticationHeaderValue.Parse(token); }
                var response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    // The body must be the ResponseDto wrapper object. A bare true or false cannot
                    // be converted into it, so DeserializeObject throws and the result carries the
                    // 2xx code and the parser's message.
                    result = JsonConvert.DeserializeObject<ResponseDto<bool>>(responseString) ?? throw new Exception("response is empty");
                    return result;
                }
                else result.HttpStatusCode = response.StatusCode;
            }
            catch (Exception ex)
            {
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
            }
            return result;
        }

        /// <summary>
        /// Same flow as PhotographerHasCollection; only the route and the meaning of the id differ.
        /// </summary>
        public async Task<ResponseDto<bool>> OwnerHasCollection(Guid ownerId, string? token = null)
        {
            ResponseDto<bool> result = new ResponseDto<bool>();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                string url = $"Core/Collection/OwnerHasCollection/{ownerId}";
                using var request = new HttpRequestMessage(HttpMethod.Get, url);
                if (!string.IsNullOrEmpty(token)) { request.Headers.Authorization = AuthenticationHeaderValue.Parse(token); }
                var response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto<bool>>(responseString) ?? throw new Exception("response is empty");
                    return result;
                }
                else result.HttpStatusCode = response.StatusCode;
            }
            catch (Exception ex)
            {
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
            }
            return result;
        }
        #endregion

    }
}
