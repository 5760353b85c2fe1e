namespace EvsaLix.Configuration;

/// <summary>
/// Accessibility level of a given setting
/// </summary>
public enum SettingAccessibility
{
    /// <summary>
    /// settings show up in the UI and maintain state.
    /// </summary>
    Normal = 0,

    /// <summary>
    /// The settings show up in the UI but clear out on close. These should be rare.
    /// </summary>
    NormalNotSaved,

    /// <summary>
    /// Advanced settings that show up in the advanced area of the app.
    /// </summary>
    Advanced,
}
