using System.Collections.Generic;

namespace System.Linq;

public static class DistinctExtensions
{
    /// <summary>
    /// Keeps the first element of each key, in source order.
    /// </summary>
    public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
    {
        var seen = new HashSet<TKey>();

        foreach (T item in source)
        {
            if (seen.Add(keySelector(item)))
            {
                yield return item;
            }
        }
    }
}
