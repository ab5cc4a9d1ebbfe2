/*
 * The sort order of a contact list; no order is named yet.
 */
namespace Pelrovio.PS.Auto.Enumeration.Contacts;

public enum ContactSortEnum
{
}
