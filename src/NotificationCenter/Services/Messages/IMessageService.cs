/*
 * The message call that MessageService carries out against the gateway.
 */
using Pelrovio.Pelrovio.PS.Auto.NotificationCenter.Application.Dtos;
using Pelrovio.Library.Dtos.Response;

namespace Pelrovio.PS.Auto.NotificationCenter.Services.Messages;

public interface IMessageService
{
    Task<ResponseDto> SendMessage(SendMessageRequestDto sendMessageRequestDto, string? token = null);
}
