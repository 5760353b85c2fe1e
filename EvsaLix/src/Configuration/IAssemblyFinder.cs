namespace EvsaLix.Configuration;

/// <summary>
/// Locates assemblies across the installation.
/// </summary>
public interface IAssemblyFinder
{
    /// <summary>
    /// Returns all assemblies matching the regex match.
    /// </summary>
    /// <param name="assemblyMatch">The assembly match.</param>
    /// <returns></returns>
    IReadOnlyList<FilePath> FindAssemblies(string assemblyMatch);

    /// <summary>
    /// Looks for the specified assembly by equals.
    /// </summary>
    /// <param name="assemblyName">Name of the assembly.</param>
    /// <returns></returns>
    FilePath FindAssembly(string assemblyName);
}
