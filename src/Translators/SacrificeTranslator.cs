/*
 * Extension that gives the Persian label for a photographer's status. Nothing has a label of its
 * own, so an empty result means only a value outside the four listed cases.
 */
using Pelrovio.PS.Auto.Enumeration.Photographers;

namespace Pelrovio.PS.Auto.Translators;

public static class SacrificeTranslator
{
    public static string Translate(this SacrificeEnum sacrificeEnum)
    {
        string result;

        switch(sacrificeEnum)
        {
            case SacrificeEnum.Nothing:
                result = "هیچکدام";
                break;
            case SacrificeEnum.Soldier:
                result = "رزمنده";
                break;
            case SacrificeEnum.Veteran:
                result = "جانباز";
                break;
            case SacrificeEnum.Martyr:
                result = "شهید";
                break;
            // Integers cast to SacrificeEnum outside its four members land here.
            default:
                result = string.Empty;
                break;
        }

        return result;
    }
}
