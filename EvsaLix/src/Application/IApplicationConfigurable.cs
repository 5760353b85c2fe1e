namespace EvsaLix.Application;

/// <summary>
/// Allows any class to be "injected" and configured with an Application Type. Used by plugins that
/// need a reference to the application.
/// </summary>
public interface IApplicationConfigurable
{
    /// <summary>
    /// Configures the specified application.
    /// </summary>
    /// <param name="application">The application.</param>
    void Configure(ApplicationTypes application);
}
