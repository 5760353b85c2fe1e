namespace EvsaLix.Extensions.ValueTypes;

/// <summary>
/// The place of an item among its siblings: lower sort orders are shown first.
/// </summary>
public readonly struct SortOrder : IEquatable<SortOrder>, IComparable<SortOrder>, IComparable
{
    public SortOrder(int value)
    {
        Value = value;
    }

    public int Value { get; }

    public static SortOrder FromInt32(int value) => new(value);

    /// <summary>
    /// The second place (2), as 027's port of the Table page gives it.
    /// </summary>
    public static SortOrder Second => new(2);

    public static implicit operator SortOrder(int value) => new(value);

    public static SortOrder operator +(SortOrder sortOrder, int offset) => new(sortOrder.Value + offset);

    public int CompareTo(SortOrder other) => Value.CompareTo(other.Value);

    int IComparable.CompareTo(object obj) => obj is SortOrder other ? CompareTo(other) : 1;

    public bool Equals(SortOrder other) => Value == other.Value;

    public override bool Equals(object obj) => obj is SortOrder other && Equals(other);

    public override int GetHashCode() => Value;

    public override string ToString() => Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
}
