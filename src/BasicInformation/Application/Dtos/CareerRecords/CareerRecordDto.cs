/*
 * A stored career entry of a photographer: the fields of InsertCareerRecordDto and its Id.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.CareerRecords
{
    public class CareerRecordDto
    {
        public Guid Id { get; set; }
        public string Title { get; set; } = string.Empty;
        public string? Type { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
    }
}
