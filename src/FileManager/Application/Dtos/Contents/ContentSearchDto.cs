/*
 * Search criteria for stored files, each offered both as a single value and as a list; strings
 * start empty and lists start empty but non-null, so unset criteria serialise as "" and [].
 */
namespace Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents
{
    public class ContentSearchDto
    {
        public string AccessId { get; set; } = string.Empty;
        public List<string> AccessIds { get; set; } = new List<string>();
        public string FileName { get; set; } = string.Empty;
        public string FileExtension { get; set; } = string.Empty;
        public List<string> FileExtensions { get; set; } = new List<string>();
        public string ContentType { get; set; } = string.Empty;
        public List<string> ContentTypes { get; set; } = new List<string>();
    }
}
