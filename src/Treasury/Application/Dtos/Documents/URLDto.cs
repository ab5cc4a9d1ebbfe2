/*
 * Describes one stored file of a document: its URL, physical path, name, extension, content type,
 * document type and size. It has a processing flag that starts false and any messages in one
 * nullable string.
 */
using Pelrovio.PS.Auto.Core.Enumeration.Works;

namespace Pelrovio.PS.Auto.Treasury.Application.Dtos.Documents;

public class URLDto
{
    public Guid Id { get; set; }
    public string SrcURL { get; set; } = string.Empty;
    public string PhysicalPath { get; set; } = string.Empty;
    public string FileName { get; set; } = string.Empty;
    public string FileExtension { get; set; } = string.Empty;
    public string ContentType { get; set; } = string.Empty;
    public bool ProcessIsSuccussed { get; set; } = false;
    public string? Messages { get; set; }
    public long FileSize { get; set; } = 0;
    public DocumentTypeEnum DocumentType { get; set; }
}
