/*
 * The sort order of a photographer list; no order is named yet.
 */
namespace Pelrovio.PS.Auto.Enumeration.Photographers;

public enum PhotographerSortEnum
{
}
