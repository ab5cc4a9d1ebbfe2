/*
 * Holds the fields for creating a work in a collection. Before sending, it checks only the two it
 * cannot do without: a content file name and a collection id. Code, Subject, the dates and the
 * other fields pass unchecked.
 */
using Pelrovio.Library.Dtos.Response;
using Pelrovio.PS.Auto.Core.Enumeration.Works;
using Pelrovio.PS.Auto.FileManager.Application.Dtos.Contents;
using System.Net;

namespace Pelrovio.PS.Auto.Core.Application.Dtos.Works
{
    public class InsertWorkDto
    {
        public string Code { get; set; } = string.Empty;
        public WorkShareLevel WorkShareLevel { get; set; }
        public WorkStatus WorkStatus { get; set; }
        public string Subject { get; set; }
        public string? PublicFigure { get; set; }
        public string? Location { get; set; }
        public string? Description { get; set; }
        public DateTime? PictureDate { get; set; }
        public DateTime? SecondPictureDate { get; set; }
        public DateEnum? Date { get; set; }
        public string? FileNumber { get; set; }
        public string? FrameNumber { get; set; }
        public string? Binder { get; set; }
        public Guid CollectionId { get; set; }
        /// <summary>
        /// Starts as a new instance, so it is null only if a caller or deserializer sets it so;
        /// Validate treats null and an empty FileName alike.
        /// </summary>
        public InsertContentDto InsertContentDto { get; set; } = new InsertContentDto();
        public ResponseDto Validate()
        {
            var result = new ResponseDto { HttpStatusCode = HttpStatusCode.OK };
            if (InsertContentDto == null || string.IsNullOrEmpty(InsertContentDto.FileName))
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("اثر نمی‌تواند خالی باشد");
            }
            // Runs even after the content check fails, so both messages can accumulate. Since
            // CollectionId defaults to Guid.Empty, a DTO built without one always fails here.
            if (CollectionId == Guid.Empty)
            {
                result.HttpStatusCode = HttpStatusCode.BadRequest;
                result.Messages.Add("مجموعه آثار نمی‌تواند خالی باشد");
            }

            return result;
        }
    }
}
