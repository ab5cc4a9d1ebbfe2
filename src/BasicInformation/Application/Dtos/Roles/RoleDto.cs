/*
 * Read-side view of a role with its name, normalized name, access code and concurrency stamp.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Roles
{
    public class RoleDto
    {
        public Guid Id { get; set; }
        public string AccessCode { get; set; }
        public string Name { get; set; } = string.Empty;
        public string NormalizedName { get; set; } = string.Empty;
        public string ConcurrencyStamp { get; set; } = string.Empty;
    }
}
