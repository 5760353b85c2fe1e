namespace EvsaLix.Application;

/// <summary>
/// Allows installation of specific plugins into specific applications.
/// </summary>
/// <seealso cref="System.Attribute" />
[AttributeUsage(AttributeTargets.Class)]
public abstract class ApplicationSupportAttribute : Attribute
{
    /// <summary>
    /// Determines whether [is allowed] [the specified application].
    /// </summary>
    /// <param name="application">The application.</param>
    /// <returns>
    ///   <c>true</c> if [is allowed] [the specified application]; otherwise, <c>false</c>.
    /// </returns>
    public abstract bool IsAllowed(ApplicationTypes application);
}
