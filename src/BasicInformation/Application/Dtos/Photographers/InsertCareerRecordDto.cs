/*
 * One career entry for a photographer: a required title, an optional type, and optional start and
 * end times.
 */
using Pelrovio.Library.Dtos.Response;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Photographers
{
    public class InsertCareerRecordDto
    {
        public string Title { get; set; } = string.Empty;
        public string? Type { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; } = null;

        public ResponseDto Validate()
        {
            ResponseDto result = new ResponseDto { HttpStatusCode = System.Net.HttpStatusCode.OK };
            // Only Title is checked; a null or empty title adds a Persian message and sets
            // BadRequest.
            if (string.IsNullOrEmpty(Title))
            {
                result.HttpStatusCode = System.Net.HttpStatusCode.BadRequest;
                result.Messages.Add("عنوان شغلی اجباری است");
            }
            return result;
        }
    }
}
