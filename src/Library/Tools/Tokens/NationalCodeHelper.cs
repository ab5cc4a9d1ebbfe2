/*
 * The Iranian national code check: ten digits, the last of which is a check digit computed from
 * the first nine.
 */
namespace Pelrovio.Library.Tools.Tokens;

public static class NationalCodeHelper
{
    public static bool NationalCodeIsValid(string nationalCode)
    {
        if (nationalCode.Length != 10 || !nationalCode.All(char.IsAsciiDigit))
        {
            return false;
        }

        var sum = 0;
        for (var i = 0; i < 9; i++)
        {
            sum += (nationalCode[i] - '0') * (10 - i);
        }

        var remainder = sum % 11;
        var check = nationalCode[9] - '0';
        return remainder < 2 ? check == remainder : check == 11 - remainder;
    }
}
