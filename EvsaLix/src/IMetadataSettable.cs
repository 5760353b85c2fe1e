namespace EvsaLix;

/// <summary>
/// Provides read and write access to metadata.
/// </summary>
public interface IMetadataSettable : IMetadataProvider
{
    /// <summary>
    /// Sets the string metadata.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    void SetMetadata(MetadataKey<string> key, string? value);

    /// <summary>
    /// Sets the boolean metadata.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    void SetMetadata(MetadataKey<bool?> key, bool? value);

    /// <summary>
    /// Sets the integer metadata.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    void SetMetadata(MetadataKey<int?> key, int? value);

    /// <summary>
    /// Sets the unsigned integer metadata.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    void SetMetadata(MetadataKey<uint?> key, uint? value);

    /// <summary>
    /// Sets the double metadata.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    void SetMetadata(MetadataKey<double?> key, double? value);

    /// <summary>
    /// Sets the date metadata.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    void SetMetadata(MetadataKey<DateTime?> key, DateTime? value);

    /// <summary>
    /// Sets the enum metadata.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    void SetMetadata<T>(MetadataKey<T?> key, T? value)
        where T : struct, Enum;

    /// <summary>
    /// Clears all metadata.
    /// </summary>
    void ClearMetadata();
}
