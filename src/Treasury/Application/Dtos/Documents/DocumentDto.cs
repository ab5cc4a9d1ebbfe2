/*
 * A stored document as the server returns it: its id, alt text, description, and the URLs of its
 * files.
 */
namespace Pelrovio.PS.Auto.Treasury.Application.Dtos.Documents;

public class DocumentDto
{
    public Guid Id { get; set; }
    public string? Alt { get; set; }
    public string? Description { get; set; }
    public ICollection<URLDto> URLs { get; set; }
}
