/*
 * One education entry for a photographer; every field is optional and nothing is validated.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Photographers
{
    public class InsertEducationRecordDto
    {
        public string? EducationField { get; set; }
        public string? EducationDegree { get; set; }
        public DateTime? EducationDate { get; set; } = null;
        public string? EducationLocation { get; set; }
    }
}
