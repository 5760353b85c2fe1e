namespace EvsaLix.Extensions.ValueTypes;

/// <summary>
/// An inclusive range of values, from <see cref="Min"/> to <see cref="Max"/>.
/// </summary>
public readonly struct Range<T>
{
    public Range(T min, T max)
    {
        Min = min;
        Max = max;
    }

    public T Min { get; }

    public T Max { get; }
}
