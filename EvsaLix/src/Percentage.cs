namespace EvsaLix;

/// <summary>
/// A percentage value, 100 being the whole.
/// </summary>
public readonly struct Percentage
{
    public Percentage(double value)
    {
        Value = value;
    }

    public double Value { get; }

    public override string ToString() => Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "%";
}
