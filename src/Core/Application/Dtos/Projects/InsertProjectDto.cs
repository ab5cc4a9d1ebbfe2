/*
 * Input for creating a project that groups works. Validate requires a non-blank Title and at least
 * one work id, and adds a separate message for each one that is missing.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Core.Application.Dtos.Works;
using System.Net;

namespace Pelrovio.PS.Auto.Core.Application.Dtos.Projects;

public class InsertProjectDto
{
    public string Title { get; set; } = string.Empty;
    public string? Description { get; set; }
    public Guid InsertUserId { get; set; }
    public DateTime InsertTime { get; set; }
   
    public ResponseDto Validate()
    {
        var response = new ResponseDto() { HttpStatusCode = HttpStatusCode.OK };

        if (string.IsNullOrWhiteSpace(Title))
        {
            response.HttpStatusCode = HttpStatusCode.BadRequest;
            response.Messages.Add("عنوان نمی‌تواند خالی باشد");
        }

        // Count is never negative, so this check fires only for an empty list. WorkIds is declared
        // below, but member order does not matter in C#.
        if (WorkIds.Count <= 0)
        {
            response.HttpStatusCode = HttpStatusCode.BadRequest;
            response.Messages.Add("اثر نمی‌تواند خالی باشد");
        }

        return response;
    }
    public List<Guid> WorkIds { get; set; } = new List<Guid>();
}
