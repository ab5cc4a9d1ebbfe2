/*
 * Makes the same checks as InsertProjectDto and adds the Id of the project being edited, which
 * Validate does not check.
 */
using Pelrovio.Library.Dtos.Response;
using System.Net;

namespace Pelrovio.PS.Auto.Core.Application.Dtos.Projects;

public class UpdateProjectDto
{
    public Guid Id { get; set; }
    public string Title { get; set; } = string.Empty;
    public string? Description { get; set; }
    public Guid InsertUserId { get; set; }
    public DateTime InsertTime { get; set; }
    public List<Guid> WorkIds { get; set; } = new List<Guid>();

    public ResponseDto Validate()
    {
        var response = new ResponseDto() { HttpStatusCode = HttpStatusCode.OK };

        // The two checks run independently. A blank Title together with an empty WorkIds gives
        // BadRequest with two messages, and either one alone gives one message.
        if (string.IsNullOrWhiteSpace(Title))
        {
            response.HttpStatusCode = HttpStatusCode.BadRequest;
            response.Messages.Add("عنوان نمی‌تواند خالی باشد");
        }

        if (WorkIds.Count <= 0)
        {
            response.HttpStatusCode = HttpStatusCode.BadRequest;
            response.Messages.Add("اثر نمی‌تواند خالی باشد");
        }

        return response;
    }
}
