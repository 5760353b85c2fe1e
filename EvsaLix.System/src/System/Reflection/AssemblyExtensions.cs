using System.Globalization;
using System.IO;

namespace System.Reflection;

/// <summary>
/// extensions for working with the assembly
/// </summary>
public static class AssemblyExtensions
{
    /// <summary>
    /// Returns the creation relative uri resource uri of the specified path in this assembly.
    /// </summary>
    /// <param name="assembly">The current assembly.</param>
    /// <param name="path">The path.</param>
    /// <returns>a <see cref="Uri"/> of the resource</returns>
    /// <exception cref="System.ArgumentNullException">assembly</exception>
    /// <exception cref="System.ArgumentException">The given URI was invalid.
    /// -or-
    /// The given URI requires an absolute URI. Only pack URIs were given.
    /// -or-
    /// The value for one of the components of the given URI was invalid.
    /// -or-
    /// There was a general parsing failure while trying to create this Uri.</exception>
    public static Uri? GetResourceUri(this Assembly assembly, string path)
    {
        if (assembly == null)
            throw new ArgumentNullException(nameof(assembly));

        const string componentLiteral = @"component/";
        var name = assembly.GetName();
        const string format = @"pack://application:,,,/{0};" + componentLiteral + "{1}";
        var uriText = string.Format(CultureInfo.InvariantCulture,
            format,
            name.Name,
            path);
        // The URI is always absolute and never null, although the return type allows null.
        var resourceUri = new Uri(uriText);

        return resourceUri;
    }

    /// <summary>
    /// Gets the running directory for the currently executing application.
    /// </summary>
    /// <param name="assembly">the current executing assembly</param>
    /// <returns></returns>
    public static System.IO.DirectoryPath? GetRunningDirectory(this Assembly assembly)
    {
        if (assembly == null)
            throw new ArgumentNullException(nameof(assembly));

        // CodeBase is a file URI, so LocalPath converts it to a filesystem path with escaped
        // characters decoded. That path is where the assembly was loaded from, which can differ
        // from Location under shadow copying.
        var uri = new Uri(assembly.CodeBase);
        var dir = System.IO.Path.GetDirectoryName(uri.LocalPath + Uri.UnescapeDataString(uri.Fragment));

        if (string.IsNullOrWhiteSpace(dir))
            return null;

        // The directory is round-tripped through Uri so that the returned path is in local-path
        // form. The string converts implicitly to DirectoryPath.
        uri = new Uri(dir);

        return uri.LocalPath;
    }

    /// <summary>
    /// Gets the running directory for the currently executing application.
    /// </summary>
    /// <param name="assembly">the current executing assembly</param>
    /// <returns></returns>
    public static System.IO.FilePath? GetFilePath(this Assembly assembly)
    {
        if (assembly == null)
            throw new ArgumentNullException(nameof(assembly));

        // Location is empty for assemblies loaded from bytes, and new Uri then throws before the
        // whitespace check can run.
        var uri = new Uri(assembly.Location);
        var dir = System.IO.Path.GetFullPath(uri.LocalPath);

        if (string.IsNullOrWhiteSpace(dir))
            return null;

        uri = new Uri(dir);

        return uri.LocalPath;
    }

    /// <summary>
    /// Gets the native directory for the currently executing processor architecture (if PlatformTarget is AnyCpu).
    /// </summary>
    /// <param name="assembly">the current executing assembly</param>
    /// <returns></returns>
    public static System.IO.DirectoryPath? GetNativeDirectory(this Assembly assembly)
    {
        if (assembly == null)
            throw new ArgumentNullException(nameof(assembly));

        // The subfolder is chosen by the bitness of the process, not of the operating system:
        // "x64" for a 64-bit process, "x86" otherwise. If the running directory is null, the
        // implicit string conversion passes null to Path.Combine.
        return System.IO.Path.Combine(assembly.GetRunningDirectory(), Environment.Is64BitProcess == true ? "x64" : "x86");
    }
}
