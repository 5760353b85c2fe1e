using System.Linq;

namespace System.Reflection;

/// <summary>
/// A static class housing the AppDomain related extensions
/// </summary>
public static class AppDomainExtensions
{
    /// <summary>
    /// whether the App Domain has the assembly simple name loaded once or not
    /// </summary>
    /// <param name="appDomain">
    /// The application domain to check if the assembly is laoded or not
    /// </param>
    /// <param name="assemblySimpleName">
    /// The assembley simple name
    /// </param>
    /// <returns>
    /// whether the assembly is loaded or not
    /// </returns>
    public static bool HasLoadedAssembly(this System.AppDomain appDomain, string assemblySimpleName)
    {
        if (appDomain == null)
            throw new System.ArgumentNullException(nameof(appDomain));

        // The comparison is ordinal and case-sensitive. A null name matches only assemblies whose
        // simple name is null.
        var assembly = appDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblySimpleName);
        return assembly != null;
    }
    /// <summary>
    /// whether the App Domain has the assembly loaded once or not
    /// </summary>
    /// <param name="appDomain">
    /// The application domain to check if the assembly is laoded or not
    /// </param>
    /// <param name="assemblyName">
    /// The assembley fully qualified name
    /// </param>
    /// <returns>
    /// whether the assembly is loaded or not
    /// </returns>
    public static bool HasLoadedAssembly(this System.AppDomain appDomain, System.Reflection.AssemblyName assemblyName)
    {
        if (appDomain == null)
            throw new System.ArgumentNullException(nameof(appDomain));

        // With a null assemblyName, the comparison matches only assemblies whose FullName is null.
        var assembly = appDomain.GetAssemblies().FirstOrDefault(a => a.GetName().FullName == assemblyName?.FullName);
        return assembly != null;
    }
}
