/*
 * Carries the edited code and name of an existing contact, picked by Id.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Contacts
{
    public class UpdateContactDto
    {
        public Guid Id { get; set; }
        public string Code { get; set; } = string.Empty;
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
    }
}
