/*
 * Stand-in for the MD.PersianDateTime.Standard package, which NuGet does not serve here. It holds
 * only what the library calls: a PersianDateTime built from a DateTime and formatted with
 * ToString(format). The conversion is handed to .NET's own Persian calendar through the fa-IR
 * culture, whose default calendar it is.
 */
using System.Globalization;

namespace MD.PersianDateTime.Standard;

public class PersianDateTime(DateTime dateTime)
{
    private static readonly CultureInfo Persian = new("fa-IR");

    public override string ToString() => ToString("yyyy/MM/dd");

    public string ToString(string format) => dateTime.ToString(format, Persian);
}
