/*
 * The sort order of an organization list; no order is named yet.
 */
namespace Pelrovio.PS.Auto.Enumeration.Organizations;

public enum OrganizationSortEnum
{
}
