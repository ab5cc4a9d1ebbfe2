/*
 * Search filters for documents. File extension and content type come in both single and list
 * forms, and every field starts empty instead of null.
 */
namespace Pelrovio.PS.Auto.Treasury.Application.Dtos.Documents;

public class DocumentSearchDto
{
    public List<string> AccessIds { get; set; } = new();
    public string FileName { get; set; } = string.Empty;
    public string FileExtension { get; set; } = string.Empty;
    public List<string> FileExtensions { get; set; } = new List<string>();
    public string ContentType { get; set; } = string.Empty;
    public List<string> ContentTypes { get; set; } = new List<string>();
}
