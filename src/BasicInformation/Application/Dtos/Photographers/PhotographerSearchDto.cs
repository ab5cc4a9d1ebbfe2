/*
 * Photographer filter in which every criterion is nullable, so each can be left unset; for IsDead
 * and ArtLevel, null stays distinct from false or zero.
 */
using Pelrovio.PS.Auto.Enumeration.Photographers;

namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Photographers
{
    public class PhotographerSearchDto
    {
        public string? Code { get; set; }
        public string? Name { get; set; }
        public string? NationalCode { get; set; }
        public string? BCCode { get; set; }
        public int? ArtLevel { get; set; }
        public string? PhoneNumber { get; set; }
        public bool? IsDead { get; set; }
    }
}
