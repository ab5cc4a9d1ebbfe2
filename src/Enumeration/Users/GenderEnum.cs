/*
 * A person's gender, shown through GenderTranslator.
 */
namespace Pelrovio.PS.Auto.Enumeration.Users;

public enum GenderEnum
{
    Male,
    Female
}
