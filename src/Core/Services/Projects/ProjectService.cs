/*
 * Wraps the core service's project endpoints as async HTTP calls over one HttpClient that each
 * instance builds from a base URL. Every method follows one path: optionally put the caller's
 * token in the request's Authorization header, send the DTO as a UTF-8 JSON body or the id in the
 * route, and parse the body only on a 2xx status. Nothing is thrown to the caller; a non-2xx
 * status, an empty body or any exception comes back inside the returned DTO. A token given to one
 * call is sent with that call alone.
 */
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Application.Dtos._Shared;
using Pelrovio.PS.Auto.Core.Application.Dtos.Projects;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Pelrovio.PS.Auto.Core.Services.Projects
{
    public class ProjectService
    {
        #region ctor
        /// <summary>
        /// Every method reads this at call time. Because it is public and settable, replacing it
        /// changes the base address, headers and timeout for all later calls. A token goes on each
        /// call's own request, not on these headers.
        /// </summary>
        public HttpClient _httpClient { get; set; }
        public ProjectService(string url)
        {
            // new Uri throws for a null or relative url, so a bad base fails here rather than on a
            // call. The routes below are relative and resolve by standard URI rules: a base ending
            // in a slash keeps its last segment, while without the slash that segment is replaced
            // by the route.
            _httpClient = new HttpClient
            {
                BaseAddress = new Uri(url)
            };
        }
        #endregion

        #region commands

        public async Task<ResponseDto> Insert(InsertProjectDto insertProjectDto, string? token = null)
        {
            ResponseDto result = new ResponseDto();
            // Starts as 500 so that a failure before any response arrives is reported as
            // InternalServerError; such failures include a connection error, a timeout raised as
            // TaskCanceledException or a serialization error. Once a response arrives, this holds
            // the real code.
            var statusCode = HttpStatusCode.InternalServerError;

            try
            {
                string url = "Core/Project/Insert";
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                // An empty token sends no header with this request. Parse takes the whole token as
                // the header value, so it goes out verbatim, with a scheme such as "Bearer " if it
                // carries one.
                if (!string.IsNullOrEmpty(token)) { request.Headers.Authorization = AuthenticationHeaderValue.Parse(token); }
                request.Content = new StringContent(JsonConvert.SerializeObject(insertProjectDto), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _httpClient.SendAsync(request);
                // Captured before the success check so the catch can report the real code if
                // reading or parsing the body throws afterwards.
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    // On success the local result is thrown away in favour of the body's object,
                    // so the code set above survives only if the body carries one. An empty or
                    // "null" body deserializes to null, and the throw lands in the catch; for
                    // example, the result is status 200 with the single message "response is
                    // empty". Malformed JSON ends the same way, with the parser's message.
                    result = JsonConvert.DeserializeObject<ResponseDto>(responseString) ?? throw new Exception("response is empty");
                    return result;
                }
                else result.HttpStatusCode = response.StatusCode;
            }
            catch (Exception ex)
            {
                // Replaces any messages with a one-item list of the exception text; the stack
                // trace and inner exceptions are dropped.
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
            }
            return result;
        }



        /// <summary>
        /// POSTs the page request and search filter to Core/Project/GetList. It has no early
        /// return: on success, control falls through to the final return, which yields the
        /// deserialized page.
        /// </summary>
        public async Task<PaginatedItemsDto<ProjectDto>> GetList(PaginationRequestDto<ProjectSearchDto> paginationRequestDto, string? token = null)
        {
            PaginatedItemsDto<ProjectDto> result = new PaginatedItemsDto<ProjectDto>();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                string url = "Core/Project/GetList";
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                if (!string.IsNullOrEmpty(token)) request.Headers.Authorization = AuthenticationHeaderValue.Parse(token);
                request.Content = new StringContent(JsonConvert.SerializeObject(paginationRequestDto), Encoding.UTF8, "application/json");
                var response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<PaginatedItemsDto<ProjectDto>>(responseString) ?? throw new Exception("response is empty");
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
        /// GETs one project by id with no body. A non-2xx status such as 404 returns a fresh
        /// ResponseDto&lt;ProjectDto&gt; holding that code and nothing else set here, since the
        /// error body is never read.
        /// </summary>
        public async Task<ResponseDto<ProjectDto>> GetItem(Guid id, string? token = null)
        {
            ResponseDto<ProjectDto> result = new ResponseDto<ProjectDto>();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                // The Guid goes into the route in its default hyphenated form; Guid.Empty is sent
                // as is, with no local check.
                string url = $"Core/Project/GetItem/{id}";
                using var request = new HttpRequestMessage(HttpMethod.Get, url);
                if (!string.IsNullOrEmpty(token)) { request.Headers.Authorization = AuthenticationHeaderValue.Parse(token); }
                var response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto<ProjectDto>>(responseString) ?? throw new Exception("response is empty");
                    return result;
                }
                else
                {
                    result.HttpStatusCode = response.StatusCode;
                }
            }
            catch (Exception ex)
            {
                result.Messages = new List<string> { ex.Message };
                result.HttpStatusCode = statusCode;
            }
            return result;
        }

        /// <summary>
        /// PUTs the whole UpdateProjectDto, serialized with no settings passed here, so the service
        /// decides from that body what changes.
        /// </summary>
        public async Task<ResponseDto> Update(UpdateProjectDto updateProjectDto, string? token = null)
        {
            ResponseDto result = new ResponseDto();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                string url = $"Core/Project/Update";
                using var request = new HttpRequestMessage(HttpMethod.Put, url);
                if (!string.IsNullOrEmpty(token)) { request.Headers.Authorization = AuthenticationHeaderValue.Parse(token); }
                request.Content = new StringContent(JsonConvert.SerializeObject(updateProjectDto), Encoding.UTF8, "application/json");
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
        /// DELETEs by id with no body, yet still parses the response body on success. A 2xx reply
        /// without a body, such as 204 No Content, therefore comes back through the catch as that
        /// status plus the message "response is empty".
        /// </summary>
        public async Task<ResponseDto> Delete(Guid id, string? token = null)
        {
            ResponseDto result = new ResponseDto();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                string url = $"Core/Project/Delete/{id}";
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

        #region referral

        /// <summary>
        /// PUTs the referral to Core/Project/Refer. Because the body is read only on success, a
        /// refused referral shows up only as its non-2xx status, without the service's explanation.
        /// </summary>
        public async Task<ResponseDto> Refer(ProjectReferralDto projectReferralDto, string? token = null)
        {
            ResponseDto result = new ResponseDto();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                string url = "Core/Project/Refer";
                using var request = new HttpRequestMessage(HttpMethod.Put, url);
                if (!string.IsNullOrEmpty(token)) { request.Headers.Authorization = AuthenticationHeaderValue.Parse(token); }
                request.Content = new StringContent(JsonConvert.SerializeObject(projectReferralDto), Encoding.UTF8, "application/json");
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


        #endregion


        /// <summary>
        /// PUTs ChangeStatusDto to Core/Project/ChangeStatus; everything about the change travels
        /// in the body, so the route is fixed.
        /// </summary>
        public async Task<ResponseDto> ChangeStatus(ChangeStatusDto changeStatusDto, string? token = null)
        {
            ResponseDto result = new ResponseDto();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                string url = "Core/Project/ChangeStatus";
                using var request = new HttpRequestMessage(HttpMethod.Put, url);
                if (!string.IsNullOrEmpty(token)) { request.Headers.Authorization = AuthenticationHeaderValue.Parse(token); }
                request.Content = new StringContent(JsonConvert.SerializeObject(changeStatusDto), Encoding.UTF8, "application/json");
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
        /// Sends the workflow request as a JSON POST body rather than as route values, and returns
        /// the list the body holds under the ResponseDto wrapper.
        /// </summary>
        public async Task<ResponseDto<List<ProjectFlowDto>>> GetWorkFlow(ProjectFlowRequestDto projectFlowRequestDto, string? token = null)
        {
            ResponseDto<List<ProjectFlowDto>> result = new ResponseDto<List<ProjectFlowDto>>();
            var statusCode = HttpStatusCode.InternalServerError;
            try
            {
                string url = "Core/Project/GetWorkFlow";
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                if (!string.IsNullOrEmpty(token)) { request.Headers.Authorization = AuthenticationHeaderValue.Parse(token); }
                request.Content = new StringContent(JsonConvert.SerializeObject(projectFlowRequestDto), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _httpClient.SendAsync(request);
                statusCode = response.StatusCode;
                result.HttpStatusCode = statusCode;
                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    result = JsonConvert.DeserializeObject<ResponseDto<List<ProjectFlowDto>>>(responseString) ?? throw new Exception("response is empty");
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
