namespace EvsaLix.Configuration;

/// <summary>
/// Handles serializing and deserializing of data to various persistence streams.
/// </summary>
public interface ISerializationBinder
{
    /// <summary>
    /// Serializes the specified object to an Int.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    int SerializeAsInt(Type type, object value);

    /// <summary>
    /// Determines whether the specified type should be serialized as an int or is preferred as an int.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns>
    ///   <c>true</c> if the specified type should be serialized as an int or is preferred as an int;
    ///   otherwise, <c>false</c>.
    /// </returns>
    bool PreferSerializeAsInt(Type type);

    /// <summary>
    /// Serializes the specified oject to a string.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    string SerializeAsString(Type type, object value);

    /// <summary>
    /// Determines whether the specified type should be serialized as a string or is preferred as a string.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <returns>
    ///   <c>true</c> if the specified type should be serialized as a string or is preferred as a string;
    ///   otherwise, <c>false</c>.
    /// </returns>
    bool PreferSerializeAsString(Type type);

    /// <summary>
    /// Tries to deserialize a string to a desired type for a given type.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="stringValue">The string value.</param>
    /// <returns>The deserialized object or null if not able to deserialize</returns>
    object TryDeserializeFromString(Type type, string stringValue);

    /// <summary>
    /// Tries to deserialize an int to a desired type for a given type.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="intValue">The int value.</param>
    /// <returns>The deserialized object or null if not able to deserialize</returns>
    object TryDeserializeFromInt(Type type, int intValue);
}
