/*
 * Carries a new contact's code and name.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Contacts
{
    public class InsertContactDto
    {
        public string Code { get; set; } = string.Empty;
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
    }
}
