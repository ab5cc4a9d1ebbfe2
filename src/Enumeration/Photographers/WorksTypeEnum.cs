/*
 * The kinds of work a photographer or an organization does; no kind is named yet.
 */
namespace Pelrovio.PS.Auto.Enumeration.Photographers;

public enum WorksTypeEnum
{
}
