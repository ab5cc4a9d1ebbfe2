/*
 * Holds four optional strings passed in together: owner and photographer codes plus frame and file
 * numbers.
 */
namespace Pelrovio.PS.Auto.Core.Application.Dtos.Works;

public class ValidateWorkTitleDto
{
    public string? OwnerCode { get; set; }
    public string? PhotographerCode { get; set; }
    public string? FrameNumber { get; set; }
    public string? FileNumber { get; set; }
}
