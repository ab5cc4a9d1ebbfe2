/*
 * Role filter built on the shared SearchDto: an optional name and an optional list of role ids.
 */
using Pelrovio.PS.Auto.BasicInformation.Application.Dtos._shared;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Roles
{
    public class RoleSearchDto : SearchDto
    {
        public string? Name { get; set; } = null;
        public List<Guid>? RoleIds { get; set; } = null;
    }
}
