/*
 * Exposes the photographer endpoints of the remote service through one HttpClient bound to a base
 * address, following the same request pattern as the role client: build a path under
 * BasicInformation/Photographer, set the request's Authorization header when a token is given,
 * send, then parse a successful body or return the status code alone. Insert, Update and Delete
 * return a plain ResponseDto with no photographer data, while the lookup and list calls return
 * typed results. Exceptions never escape; they come back as a message with the last known status.
 */
using Pelrovio.Library.Dtos.Pagination;
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Photographers;
using Pelrovio.PS.Auto.Enumeration.Photographers;
using Newtonsoft.Json;

namespace Pelrovio.PS.Auto.BasicInformation.Services.Photographers;

public class PhotographerService
{
    /// <summary>
    /// One client per service instance; a token goes on the one request it is given with, so later
    /// calls made without one send none.
    /// </summary>
    public HttpClient _httpClient { get; set; }

    public PhotographerService(string url)
    {
        // Throws for a null or non-absolute url, since nothing here checks it first.
        this._httpClient = new HttpClient() { BaseAddress = new Uri(url) };
    }
    /// <summary>
    /// GETs one photographer by id; a 404 or other error status comes back as the freshly built
    /// result with only HttpStatusCode filled in.
    /// </summary>
    public async Task<ResponseDto<PhotographerDto>> GetItemById(Guid id,string? token= null)
    {
        ResponseDto<PhotographerDto> result = new ResponseDto<PhotographerDto>();
        // 500 stands for no response received; it changes to the real code as soon as the server
        // answers.
        var statusCode = System.Net.HttpStatusCode.InternalServerError;
        try
        {
            string url = $"BasicInformation/Photographer/GetItemById/{id}";
            using var request = new HttpRequestMessage(HttpMethod.Get, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization =
                    System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }
            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                // Replacing result with the parsed body drops the status code set above unless the
                // body itself carries one; a JSON null body throws and is reported with the
                // response's real status.
                result = JsonConvert.DeserializeObject<ResponseDto<PhotographerDto>>(await response.Content.ReadAsStringAsync())
                         ?? throw new Exception("response is empty");
                return result;
            }

            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception ex)
        {
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// DELETE with the id as the last path segment and no body.
    /// </summary>
    public async Task<ResponseDto> Delete(Guid id,string? token= null)
    {
        ResponseDto result = new ResponseDto();
        var statusCode = System.Net.HttpStatusCode.InternalServerError;
        try
        {
            string url = $"BasicInformation/Photographer/Delete/{id}";
            using var request = new HttpRequestMessage(HttpMethod.Delete, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization =
                    System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }
            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<ResponseDto>(await response.Content.ReadAsStringAsync()) ??
                         throw new Exception("response is empty");
                return result;
            }

            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception ex)
        {
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Posts the new photographer as JSON and returns only the server's generic response, without
    /// photographer data.
    /// </summary>
    public async Task<ResponseDto> Insert(InsertPhotographerDto insertPhotographerDto,string? token= null)
    {
        ResponseDto result = new ResponseDto();
        var statusCode = System.Net.HttpStatusCode.InternalServerError;
        try
        {
            string url = "BasicInformation/Photographer/Insert";
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization =
                    System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(insertPhotographerDto), encoding: System.Text.Encoding.UTF8,
                "application/json");
            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<ResponseDto>(await response.Content.ReadAsStringAsync()) ??
                         throw new Exception("response is empty");
                return result;
            }

            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception ex)
        {
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    public async Task<ResponseDto> Update(UpdatePhotographerDto updatePhotographerDto,string? token= null)
    {
        ResponseDto result = new ResponseDto();
        var statusCode = System.Net.HttpStatusCode.InternalServerError;
        try
        {
            string url = "BasicInformation/Photographer/Update";
            using var request = new HttpRequestMessage(HttpMethod.Put, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization =
                    System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(updatePhotographerDto),
                encoding: System.Text.Encoding.UTF8,
                "application/json");
            // PUT to a fixed path; which photographer changes is decided by the content of
            // updatePhotographerDto.
            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<ResponseDto>(await response.Content.ReadAsStringAsync()) ??
                         throw new Exception("response is empty");
                return result;
            }

            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception ex)
        {
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }
    /// <summary>
    /// Unlike the role list, the request type takes a sort enum as a second type argument; the
    /// whole request, filters and sort included, is posted as JSON and the reply parsed as one page
    /// of PhotographerDto.
    /// </summary>
    public async Task<PaginatedItemsDto<PhotographerDto>> GetList(PaginationRequestDto<PhotographerSearchDto,PhotographerSortEnum> paginationRequestDto,string? token= null)
    {
        PaginatedItemsDto<PhotographerDto> result = new PaginatedItemsDto<PhotographerDto>();
        var statusCode = System.Net.HttpStatusCode.InternalServerError;
        try
        {
            string url = "BasicInformation/Photographer/GetList";
            using var request = new HttpRequestMessage(HttpMethod.Post, url);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization =
                    System.Net.Http.Headers.AuthenticationHeaderValue.Parse(token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(paginationRequestDto), encoding: System.Text.Encoding.UTF8,
                "application/json");
            var response = await _httpClient.SendAsync(request);
            statusCode = response.StatusCode;
            result.HttpStatusCode = statusCode;
            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<PaginatedItemsDto<PhotographerDto>>(await response.Content
                    .ReadAsStringAsync()) ?? throw new Exception("response is empty");
                return result;
            }

            result.HttpStatusCode = response.StatusCode;
            return result;
        }
        catch (Exception ex)
        {
            // Any failure, including a timeout or a body that is not valid JSON, ends here with
            // only the exception's message kept.
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = statusCode;
            return result;
        }
    }

}
