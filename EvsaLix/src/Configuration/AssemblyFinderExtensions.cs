/*
 * Lets callers pass a Wildcard to FindAssemblies, which forwards its string form as the search
 * pattern.
 */
using EvsaLix.Extensions;

namespace EvsaLix.Configuration
{
    public static class AssemblyFinderExtensions
    {
        public static IReadOnlyList<FilePath> FindAssemblies(this IAssemblyFinder assemblyFinder, Wildcard wildcard) => 
            assemblyFinder.FindAssemblies(wildcard.ToString());
    }
}
