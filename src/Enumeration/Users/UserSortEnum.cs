/*
 * The sort order of a user list; no order is named yet.
 */
namespace Pelrovio.PS.Auto.Enumeration.Users;

public enum UserSortEnum
{
}
