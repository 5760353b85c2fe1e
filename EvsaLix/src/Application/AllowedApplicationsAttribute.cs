using System.Collections.Immutable;

namespace EvsaLix.Application;

/// <summary>
/// Used to specify which applications a specific class can support.
/// </summary>
/// <seealso cref="EvsaLix.Application.ApplicationSupportAttribute" />
[AttributeUsage(AttributeTargets.Class)]
public class AllowedApplicationsAttribute : ApplicationSupportAttribute
{
    private readonly ApplicationTypes[] _applications;

    public AllowedApplicationsAttribute(params ApplicationTypes[] applications)
    {
        _applications = applications;
    }

    public override bool IsAllowed(ApplicationTypes application)
    {
        // An empty list allows no application, and duplicate entries change nothing. Passing null
        // explicitly makes this call throw.
        return _applications.Any(a => a == application);
    }
}
