namespace EvsaLix.Extensions;

/// <summary>
/// A simple factory that constructs basic equality comparers and comparers
/// given appropriate delegates.
/// </summary>
public static class Compare
{
    /// <summary>
    /// With no hasher, GetHashCode returns 0 for every non-null value, so hash-based collections
    /// still work but every item lands in one bucket.
    /// </summary>
    public static IEqualityComparer<T> ByEquality<T>(Func<T, T, bool> comparer)
    {
        if (comparer == null)
        {
            throw new ArgumentNullException(nameof(comparer));
        }

        return new AnonymousEqualityComparer<T>(comparer, null);
    }

    /// <summary>
    /// Creates an equality comparer that uses a given delegate instead of object-defined
    /// instance equality.
    /// </summary>
    /// <param name="comparer">The function used to determine equality of the compared objects.</param>
    /// <param name="hasher">The function used to produce object hashes.</param>
    /// <returns>An IEqualityComparer</returns>
    public static IEqualityComparer<T> ByEquality<T>(Func<T, T, bool> comparer, Func<T, int> hasher)
    {
        if (comparer == null)
        {
            throw new ArgumentNullException(nameof(comparer));
        }

        if (hasher == null)
        {
            throw new ArgumentNullException(nameof(hasher));
        }

        return new AnonymousEqualityComparer<T>(comparer, hasher);
    }

    /// <summary>
    /// Creates a comparer that uses a given delegate instead of object-defined
    /// IComparable.CompareTo.
    /// </summary>
    /// <param name="comparer">The function used to compare the objects.</param>
    /// <returns>An IComparer.</returns>
    public static IComparer<T> WithComparison<T>(Func<T, T, int> comparer)
    {
        if (comparer == null)
        {
            throw new ArgumentNullException(nameof(comparer));
        }

        // The delegate must return negative, zero or positive as IComparer requires; no ordering
        // is checked here.
        return new AnonymousComparer<T>(comparer);
    }
}

/// <summary>
/// Defines a comparer that uses an indirected comparison function.
/// </summary>
internal class AnonymousComparer<T> : IComparer<T>
{
    private readonly Func<T, T, int> _comparer;

    /// <summary>
    /// Constructs an IComparer given an actual function that performs the comparison.
    /// </summary>
    /// <param name="comparer">The function that will be used to compare the objects.</param>
    public AnonymousComparer(Func<T, T, int> comparer) => _comparer = comparer;

    /// <summary>
    /// Compares the two given instances.
    /// </summary>
    /// <param name="x">First instance.</param>
    /// <param name="y">Second instance.</param>
    public int Compare(T x, T y) => _comparer(x, y);
}

/// <summary>
/// Defines an equality comparer that can use functions only, instead
/// of having to fully define the interface.
/// </summary>
/// <typeparam name="T">The instance to test for equality.</typeparam>
internal class AnonymousEqualityComparer<T> : EqualityComparer<T>
{
    private readonly Func<T, T, bool> _equals;
    private readonly Func<T, int> _hasher;

    /// <summary>
    /// Constructs an IEqualityComparer given functions that performs equality and hashing.
    /// </summary>
    /// <param name="equals">The comparer to declare equality.</param>
    /// <param name="hasher">A function that produces object hashes.</param>
    public AnonymousEqualityComparer(Func<T, T, bool> equals, Func<T, int> hasher)
    {
        _equals = equals;
        _hasher = hasher;
    }

    /// <summary>
    /// Determines whether the given instances are equal.
    /// </summary>
    /// <param name="x">First instance.</param>
    /// <param name="y">Second instance.</param>
    public override bool Equals(T x, T y) => _equals(x, y);

    /// <summary>
    /// Determines the object hash.
    /// </summary>
    public override int GetHashCode(T obj)
    {
        // Null values cannot be hashed even if the delegates would accept them; Equals does not
        // make this check.
        if (obj == null)
        {
            throw new ArgumentNullException(nameof(obj));
        }

        // Only the single-argument ByEquality passes a null hasher, which is why the fallback to 0
        // is needed.
        return _hasher?.Invoke(obj) ?? 0;
    }
}
