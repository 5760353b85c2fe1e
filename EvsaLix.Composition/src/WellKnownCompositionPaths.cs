using System.Reflection;

namespace EvsaLix.Composition
{
    /// <summary>
    /// Folders the composition searches for assemblies.
    /// </summary>
    public static class WellKnownCompositionPaths
    {
        /// <summary>
        /// The foundation root the registry names, or else the folder of the composition assembly.
        /// </summary>
        public static DirectoryPath FoundationRoot { get; } =
            FoundationRegistryHelper.GetFoundationRoot() ?? typeof(CompositionGraph).Assembly.GetRunningDirectory();
    }
}
