/*
 * How widely a work may be shared; no level is named yet.
 */
namespace Pelrovio.PS.Auto.Core.Enumeration.Works;

public enum WorkShareLevel
{
}
