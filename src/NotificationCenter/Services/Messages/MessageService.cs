/*
 * Sends text messages by posting a SendMessageRequestDto as JSON to the gateway's
 * NotificationCenter endpoint. The constructor reads BaseURLs:Gateway from configuration and binds
 * one HttpClient to it. SendMessage reuses that client and turns every outcome into a ResponseDto
 * instead of throwing.
 */
using Pelrovio.Pelrovio.PS.Auto.NotificationCenter.Application.Dtos;
using Pelrovio.Library.Dtos.Response;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Pelrovio.PS.Auto.NotificationCenter.Services.Messages;

public class MessageService : IMessageService
{
    private readonly HttpClient _httpClient;

    public MessageService(IConfiguration configuration)
    {
        // Construction fails at once when the key is missing, so the service cannot exist without
        // a gateway address.
        string gatewayURL = configuration["BaseURLs:Gateway"] ?? throw new Exception("Gateway URL Not Found");

        _httpClient = new HttpClient();
        _httpClient.BaseAddress = new Uri(gatewayURL);
    }

    public async Task<ResponseDto> SendMessage(
        SendMessageRequestDto sendMessageRequestDto,
        string? token = null)
    {
        ResponseDto result = new();
        // Starts as InternalServerError, so a failure before any response arrives, such as a
        // refused connection, reports 500.
        var httpStatusCode = HttpStatusCode.InternalServerError;

        try
        {
            var requestURL = "NotificationCenter/Message/SendMessage";

            using var request = new HttpRequestMessage(HttpMethod.Post, requestURL);
            if (!string.IsNullOrEmpty(token))
            {
                // The header is set on this request alone, so later calls that pass no token send
                // none.
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }

            request.Content = new StringContent(JsonConvert.SerializeObject(sendMessageRequestDto), Encoding.UTF8, "application/json");

            var response = await _httpClient.SendAsync(request);

            httpStatusCode = response.StatusCode;
            result.HttpStatusCode = httpStatusCode;

            if (response.IsSuccessStatusCode)
            {
                result = JsonConvert.DeserializeObject<ResponseDto>(await response.Content.ReadAsStringAsync()) ?? throw new Exception("response is empty");

                return result;
            }
            else
            {
                throw new Exception($"Failed to delete resource. Status code: {response.StatusCode}");
            }

        }
        catch (Exception ex)
        {
            result.Messages = new List<string>() { ex.Message };
            result.HttpStatusCode = httpStatusCode;
            return result;
        }
    }
}
