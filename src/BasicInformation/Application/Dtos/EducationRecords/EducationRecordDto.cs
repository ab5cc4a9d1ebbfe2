/*
 * A stored education entry of a photographer: the fields of InsertEducationRecordDto and its Id.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.EducationRecords
{
    public class EducationRecordDto
    {
        public Guid Id { get; set; }
        public string? EducationField { get; set; }
        public string? EducationDegree { get; set; }
        public DateTime? EducationDate { get; set; }
        public string? EducationLocation { get; set; }
    }
}
