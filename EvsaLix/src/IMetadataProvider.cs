namespace EvsaLix;

/// <summary>
/// Provides read access to metadata.
/// </summary>
public interface IMetadataProvider
{
    /// <summary>
    /// Gets the string metadata for the specified key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns></returns>
    string? GetMetadata(MetadataKey<string> key);

    /// <summary>
    /// Gets the boolean metadata for the specified key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns></returns>
    bool? GetMetadata(MetadataKey<bool?> key);

    /// <summary>
    /// Gets the integer metadata for the specified key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns></returns>
    int? GetMetadata(MetadataKey<int?> key);

    /// <summary>
    /// Gets the unsigned integer metadata for the specified key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns></returns>
    uint? GetMetadata(MetadataKey<uint?> key);

    /// <summary>
    /// Gets the double metadata for the specified key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns></returns>
    double? GetMetadata(MetadataKey<double?> key);

    /// <summary>
    /// Gets the date metadata for the specified key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns></returns>
    DateTime? GetMetadata(MetadataKey<DateTime?> key);

    /// <summary>
    /// Gets the enum metadata for the specified key.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key">The key.</param>
    /// <returns></returns>
    T? GetMetadata<T>(MetadataKey<T?> key)
        where T : struct, Enum;
}
