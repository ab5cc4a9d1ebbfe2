/*
 * The status of a work or a project; no status is named yet.
 */
namespace Pelrovio.PS.Auto.Core.Enumeration.Works;

public enum WorkStatus
{
}
