using EvsaLix.Configuration;

namespace EvsaLix.Results;

/// <summary>
/// Interface defining a aggregation of <see cref="CalculationSetting" />
/// </summary>
public interface ICalculationSettingsContainer : IReadOnlyCalculationSettings, IPersistent
{
    /// <summary>
    /// Gets the settings.
    /// </summary>
    /// <value>
    /// The settings.
    /// </value>
    IReadOnlyList<CalculationSetting> Settings { get; }

    /// <summary>
    /// Changes the state of the setting value.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    /// <param name="suppressEvent">if set to <c>true</c> [suppress event].</param>
    /// <returns>The value</returns>
    T ChangeSettingValue<T>(CalculationSettingKey<T> key, T value, bool suppressEvent = false);

    /// <summary>
    /// Coerces the value.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    /// <returns>The coerced value</returns>
    T CoerceValue<T>(CalculationSettingKey<T> key, T value);

    /// <summary>
    /// Gets the setting.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key">The key.</param>
    /// <returns>The setting</returns>
    CalculationSetting<T> GetSetting<T>(CalculationSettingKey<T> key);

    /// <summary>
    /// Registers a setting within the container
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="setting">The setting.</param>
    void RegisterSetting<T>(CalculationSetting<T> setting);

    /// <summary>
    /// Occurs when [setting changed].
    /// </summary>
    event EventHandler<CalculationSettingChangeEventArgs> SettingChanged;

    /// <summary>
    /// Occurs when [setting added].
    /// </summary>
    event EventHandler<CalculationSettingChangeEventArgs> SettingAdded;
}
