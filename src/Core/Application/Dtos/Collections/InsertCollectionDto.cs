/*
 * Input for creating a collection with its detail rows, keeping place, owner and photographer.
 */
using Pelrovio.Library.Dtos.Response;
using System.Net;

namespace Pelrovio.PS.Auto.Core.Application.Dtos.Collections;

public class InsertCollectionDto
{
    public string Code { get; set; } = string.Empty;
    public string? Description { get; set; }
    public List<InsertCollectionDetailDto> InsertCollectionDetailDtos { get; set; } = new List<InsertCollectionDetailDto>();
    public Guid KeepingLocationId { get; set; }
    public bool PhotographerISOwner { get; set; }
    public Guid? OwnerId { get; set; }
    public Guid PhotographerId { get; set; }
    /// <summary>
    /// Only Code is checked, and a whitespace-only code counts as blank. Detail rows, ids and the
    /// owner flag are not checked, so an empty detail list or a Guid.Empty PhotographerId still
    /// returns OK.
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
