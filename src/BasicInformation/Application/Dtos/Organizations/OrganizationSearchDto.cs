/*
 * Organization filter by title, code and parent; unlike the other search inputs, its fields are
 * not nullable.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Organizations
{
    public class OrganizationSearchDto
    {
        public string Title { get; set; } = string.Empty;
        public string Code { get; set; } = string.Empty;
        public Guid ParentId { get; set; }
    }
}
