/*
 * An int wrapper that orders components. Comparison, equality and hashing all use the integer
 * value alone.
 */
namespace EvsaLix;

/// <summary>
/// The place of a component in an ordered run: lower sequences come first.
/// </summary>
public readonly struct Sequence : IEquatable<Sequence>, IComparable<Sequence>, IComparable
{
    /// <summary>
    /// First and Last use the int extremes, so no other value sorts before First or after Last.
    /// </summary>
    public static readonly Sequence First = new(int.MinValue);

    public static readonly Sequence Last = new(int.MaxValue);

    public Sequence(int value)
    {
        Value = value;
    }

    public int Value { get; }

    public int CompareTo(Sequence other) => Value.CompareTo(other.Value);

    /// <summary>
    /// Any argument that is not a Sequence, null included, makes this instance compare as greater.
    /// </summary>
    int IComparable.CompareTo(object obj) => obj is Sequence other ? CompareTo(other) : 1;

    public bool Equals(Sequence other) => Value == other.Value;

    public override bool Equals(object obj) => obj is Sequence other && Equals(other);

    public override int GetHashCode() => Value;

    public override string ToString() => Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
}
