/*
 * Refers project Id to the role RoleId, with an optional note. Validate only requires a role, so
 * an empty Id or Description still returns OK.
 */
using Pelrovio.Library.Dtos.Response;
using System.Net;

namespace Pelrovio.PS.Auto.Core.Application.Dtos.Projects;

public class ProjectReferralDto
{
    public Guid Id { get; set; }
    public Guid RoleId { get; set; }
    public string? Description { get; set; }

    public ResponseDto Validate()
    {
        var response = new ResponseDto() { HttpStatusCode = HttpStatusCode.OK };

        if (RoleId == Guid.Empty)
        {
            response.HttpStatusCode = HttpStatusCode.BadRequest;
            response.Messages.Add("لطفا یک نقش را جهت ارجاع انتخاب کنید");
        }

        return response;
    }
}
