/*
 * Holds a request to send a text message: the recipients, the body, optional timing, and flags for
 * the kind of message. Validate starts at OK. Each failed check switches the status to BadRequest
 * and adds a message, so every problem is reported in one pass.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.Library.Tools.Tokens;
using System.Net;

namespace Pelrovio.Pelrovio.PS.Auto.NotificationCenter.Application.Dtos;

public class SendMessageRequestDto
{
    public List<string> PhoneNumbers { get; set; } = new();
    public string Value { get; set; } = string.Empty;

    public DateTime? RequestSendTime { get; set; } = null;
    public DateTime? SendTime { get; set; } = null;

    public bool IsSystemMessage { get; set; } = false;
    public global::Pelrovio.PS.Auto.NotificationCenter.Enumration.Messages.SendType SendType { get; set; }
    public global::Pelrovio.PS.Auto.NotificationCenter.Enumration.Messages.MessageType MessageType { get; set; }

    /// <summary>
    /// The two checks are independent. No numbers and an empty body give BadRequest with two
    /// messages. A request that passes both keeps the OK status set on the next line.
    /// </summary>
    public ResponseDto Validate()
    {
        ResponseDto response = new ResponseDto
        {
            HttpStatusCode = HttpStatusCode.OK
        };

        if (ArrayHelper.IsNullOrEmpty(PhoneNumbers))
        {
            response.HttpStatusCode = HttpStatusCode.BadRequest;
            response.Messages.Add("دریافت کننده پیام نباید خالی باشد");
        }

        if (string.IsNullOrEmpty(Value))
        {
            response.HttpStatusCode = HttpStatusCode.BadRequest;
            response.Messages.Add("متن پیام نباید خالی باشد");
        }

        return response;
    }
}
