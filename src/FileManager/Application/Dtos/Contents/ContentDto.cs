/*
 * Holds the fields that describe one stored file: its ids, source URL and physical path, name and
 * extension, content type, optional alt text and size in bytes as a long.
 */
namespace Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents
{
    public class ContentDto
    {
        public Guid Id { get; set; }
        public string AccessId { get; set; } = string.Empty;
        public string SrcURL { get; set; } = string.Empty;
        public string PhysicalPath { get; set; } = string.Empty;
        public string FileName { get; set; } = string.Empty;
        public string FileExtension { get; set; } = string.Empty;
        public string ContentType { get; set; } = string.Empty;
        public string? Alt { get; set; }
        public long FileSize { get; set; }
    }
}
