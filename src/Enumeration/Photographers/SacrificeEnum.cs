/*
 * A photographer's war service, shown through SacrificeTranslator.
 */
namespace Pelrovio.PS.Auto.Enumeration.Photographers;

public enum SacrificeEnum
{
    Nothing,
    Soldier,
    Veteran,
    Martyr
}
