/*
 * Has the same fields and the same single Code check as InsertCollectionDto, plus the Id of the
 * collection being edited.
 */
using Pelrovio.Library.Dtos.Response;
using System.Net;

namespace Pelrovio.PS.Auto.Core.Application.Dtos.Collections;

public class UpdateCollectionDto
{
    public Guid Id { get; set; }
    public string Code { get; set; } = string.Empty;
    public string? Description { get; set; }
    public List<InsertCollectionDetailDto> InsertCollectionDetailDtos { get; set; } = new List<InsertCollectionDetailDto>();
    public Guid KeepingLocationId { get; set; }
    public bool PhotographerISOwner { get; set; }
    public Guid? OwnerId { get; set; }
    public Guid PhotographerId { get; set; }
    /// <summary>
    /// Returns OK unless Code is null, empty or whitespace, in which case it returns BadRequest
    /// with one message. Id is not checked, so Guid.Empty passes.
    /// </summary>
    public ResponseDto Validate()
    {
        var response = new ResponseDto() { HttpStatusCode = HttpStatusCode.OK };

        if (string.IsNullOrWhiteSpace(Code))
        {
            response.Messages.Add("کد مجموعه نمی‌تواند خالی باشد");
            response.HttpStatusCode = HttpStatusCode.BadRequest;
        }

        return response;
    }
}
