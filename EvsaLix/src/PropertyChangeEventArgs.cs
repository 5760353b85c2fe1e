namespace EvsaLix;

/// <summary>
/// Carries the new value of a changed property.
/// </summary>
public sealed class PropertyChangeEventArgs<T> : EventArgs
{
    public PropertyChangeEventArgs(T value)
    {
        Value = value;
    }

    public T Value { get; }
}
