/*
 * Carries an IAppSettings together with a requesting key, and a null, empty or whitespace key is
 * stored as "All".
 */
using EvsaLix.Configuration;

namespace EvsaLix.UI.Configuration;

public class SettingsNotification
{
    public SettingsNotification(IAppSettings settings, string? requestingKey = null)
    {
        Settings = settings;
        RequestingKey = string.IsNullOrWhiteSpace(requestingKey) ? "All" : requestingKey;
    }

    public string RequestingKey { get; }

    public IAppSettings Settings { get; }
}
