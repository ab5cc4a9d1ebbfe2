/*
 * Contact filter by code and by full name; both are optional.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Contacts
{
    public class ContactSearchDto
    {
        public string? Code { get; set; }
        public string? Name { get; set; }
    }
}
