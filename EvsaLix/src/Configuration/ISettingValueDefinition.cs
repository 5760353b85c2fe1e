namespace EvsaLix.Configuration;

/// <summary>
/// Interface defining the backing a setting for type dependent setting values.
/// </summary>
public interface ISettingValueDefinition
{
    /// <summary>
    /// Gets the default value.
    /// </summary>
    /// <value>
    /// The default value.
    /// </value>
    object? DefaultValue { get; }

    /// <summary>
    /// Determines whether the specified values are equal.
    /// </summary>
    /// <param name="value1">The value1.</param>
    /// <param name="value2">The value2.</param>
    /// <returns>
    /// The specified values are equal; otherwise, <c>false</c>.
    /// </returns>
    bool AreEqual(object? value1, object? value2);

    /// <summary>
    /// Called to ensure that the value is coerced appropriately before applied to the setting
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    object? CoerceValue(object? value);
}

/// <summary>
/// Typed setting definition.
/// </summary>
/// <typeparam name="T"></typeparam>
/// <seealso cref="EvsaLix.Configuration.ISettingValueDefinition" />
public interface ISettingValueDefinition<T> : ISettingValueDefinition
{
    /// <summary>
    /// Gets the default value.
    /// </summary>
    /// <returns></returns>
    new T DefaultValue { get; }

    /// <summary>
    /// Determines whether the specified values are equal.
    /// </summary>
    /// <param name="value1">The value1.</param>
    /// <param name="value2">The value2.</param>
    /// <returns>
    ///   <c>true</c> if the specified values are equal; otherwise, <c>false</c>.
    /// </returns>
    bool AreEqual(T value1, T value2);

    /// <summary>
    /// Called to ensure that the value is coerced appropriately before applied to the setting
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    new T CoerceValue(T value);
}
