/*
 * Read-side view of a contact, a person such as a collection's owner, shown by full name.
 */
namespace Pelrovio.PS.Auto.BasicInformation.Application.Dtos.Contacts
{
    public class ContactDto
    {
        public Guid Id { get; set; }
        public string Code { get; set; } = string.Empty;
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
    }
}
