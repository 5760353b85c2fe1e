namespace EvsaLix;

/// <summary>
/// Names a metadata value of type <typeparamref name="T"/> and the value to use when none is set.
/// </summary>
public sealed class MetadataKey<T>
{
    internal MetadataKey(string metadataName, T defaultValue)
    {
        if (string.IsNullOrWhiteSpace(metadataName))
        {
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(metadataName));
        }

        MetadataName = metadataName;
        DefaultValue = defaultValue;
    }

    public string MetadataName { get; }

    public T DefaultValue { get; }

    public override string ToString() => MetadataName;
}

/// <summary>
/// Creates <see cref="MetadataKey{T}"/> instances for the supported value types.
/// </summary>
public static class MetadataKey
{
    public static MetadataKey<string> ForString(string name, string defaultValue = null) => new(name, defaultValue);

    public static MetadataKey<bool?> ForBoolean(string name, bool? defaultValue = null) => new(name, defaultValue);

    public static MetadataKey<int?> ForInteger(string name, int? defaultValue = null) => new(name, defaultValue);

    public static MetadataKey<uint?> ForUnsignedInteger(string name, uint? defaultValue = null) => new(name, defaultValue);

    public static MetadataKey<double?> ForDouble(string name, double? defaultValue = null) => new(name, defaultValue);

    public static MetadataKey<DateTime?> ForDateTime(string name, DateTime? defaultValue = null) => new(name, defaultValue);

    public static MetadataKey<T?> ForEnum<T>(string name, T? defaultValue = null)
        where T : struct, Enum => new(name, defaultValue);
}
