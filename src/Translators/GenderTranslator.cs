/*
 * Extension that turns a gender value into its Persian label. Male and Female map to fixed words
 * and any other value gives an empty string, so the result can be concatenated without a null
 * check.
 */
using Pelrovio.PS.Auto.Enumeration.Users;

namespace Pelrovio.PS.Auto.Translators;

public static class GenderTranslator
{
    public static string Translate(this GenderEnum genderEnum)
    {
        string result;

        switch (genderEnum)
        {
            case GenderEnum.Male:
                result = "آقای";
                break;
            case GenderEnum.Female:
                result = "خانم";
                break;
            default:
                result = string.Empty;
                break;
        }

        return result;
    }
}
