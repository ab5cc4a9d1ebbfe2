/*
 * Tells whether a list or an array is null or holds no items; callable as ArrayHelper.IsNullOrEmpty(x)
 * or as x.IsNullOrEmpty().
 */
namespace Pelrovio.Library.Tools.Tokens;

public static class ArrayHelper
{
    public static bool IsNullOrEmpty<T>(this IEnumerable<T>? source)
    {
        return source == null || !source.Any();
    }
}
