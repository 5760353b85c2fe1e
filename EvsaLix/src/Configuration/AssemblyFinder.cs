/*
 * Locates assembly files on disk through a process-wide IAssemblyFinder that callers read from
 * Default and can swap with SetDefaultAssemblyFinder. The built-in finder starts from the running
 * directory of the calling assembly. It walks up to an ancestor directory named "out" and searches
 * that directory's release and debug subtrees. FindAssembly returns one existing file or null.
 * FindAssemblies merges pattern matches under "Services" with matches in the running directory.
 */
using EvsaLix.Extensions;

using System.IO;
using System.Reflection;

namespace EvsaLix.Configuration
{
    public static class AssemblyFinder
    {
        /// <summary>
        /// Replaces the finder for every later reader of Default; the argument is stored as given.
        /// </summary>
        public static void SetDefaultAssemblyFinder(IAssemblyFinder assemblyFinder) => Default = assemblyFinder;

        // Ensure at least a default implementation is always available
        public static IAssemblyFinder Default { get; private set; } = new DefaultAssemblyFinder();

        /// <summary>
        /// Reachable only through Default until a caller replaces it; both public methods find the
        /// starting directory the same way and return null when it cannot be resolved.
        /// </summary>
        private class DefaultAssemblyFinder : IAssemblyFinder
        {
            public FilePath FindAssembly(string assemblyName)
            {
                // GetCallingAssembly here yields the assembly that called this method; the later
                // fallbacks are used only when an earlier call yields null.
                Assembly? assembly = Assembly.GetCallingAssembly() ?? Assembly.GetExecutingAssembly() ?? Assembly.GetEntryAssembly();
                DirectoryPath? runningDirectory = assembly?.GetRunningDirectory();

                if (runningDirectory is null)
                    return null!;

                // We try to locate the assembly locally before looking in sibling trees
                FilePath assemblyFile = runningDirectory.CombineWithFilePath(assemblyName);

                if (assemblyFile.Exists)
                    return null!;

                // FindParent picks the ancestor whose name equals "out" ignoring case; with no
                // such ancestor there is nowhere to search and the result is null.
                DirectoryPath? searchDirectory = runningDirectory.FindParent(p => p.DirectoryName.CaseInsensitiveEquals("out"))?.Collapse();

                if (searchDirectory is null)
                    return null!;

                // First search in sub-directory named with the assembly name, then search under "Services"
                string assemblyNameWithoutExtension = Path.GetFileNameWithoutExtension(assemblyName);

                // The first non-null result wins: for "Foo.Bar.dll" the search runs under
                // out/Foo.Bar, and only if that finds no existing file does it run under
                // out/Services.
                return SearchForDependency(searchDirectory.CombineWith(assemblyNameWithoutExtension), assemblyName) ??
                       SearchForDependency(searchDirectory.CombineWith("Services"), assemblyName);
            }

            /// <summary>
            /// Collects matches for a Directory.GetFiles search pattern such as "*.dll" in the
            /// running directory and under out/Services. Services matches come first in the union,
            /// and Distinct keeps the first item per file name compared ignoring case, so a
            /// Services copy hides a local file of the same name.
            /// </summary>
            public IReadOnlyList<FilePath> FindAssemblies(string assemblyMatch)
            {
                Assembly? assembly = Assembly.GetCallingAssembly() ?? Assembly.GetExecutingAssembly() ?? Assembly.GetEntryAssembly();
                DirectoryPath? runningDirectory = assembly?.GetRunningDirectory();

                if (runningDirectory is null)
                    return null!;

                // We try to locate any matching assemblies locally before looking in sibling trees
                IEnumerable<FilePath> localAssemblies = Directory.GetFiles(runningDirectory!, assemblyMatch).Select(f => new FilePath(f));

                DirectoryPath? searchDirectory = runningDirectory.FindParent(p => p.DirectoryName.CaseInsensitiveEquals("out"))?.Collapse();

                // Without an "out" ancestor only the running directory's matches are returned.
                if (searchDirectory is null)
                    return localAssemblies.ToList();

                // Search under "Services", then union with local assemblies (filter out duplicates by file name)
                return SearchForDependencies(searchDirectory.CombineWith("Services"), assemblyMatch)
                    .Union(localAssemblies)
                    .Distinct(Compare.ByEquality<FilePath>((f1, f2) => f1.FileName.CaseInsensitiveEquals(f2.FileName)))
                    .ToList();
            }

            /// <summary>
            /// Takes the first file from the release/debug search, rejects a null or empty path,
            /// and rebuilds it through FilePath.FromString; the result is returned only if that
            /// file exists, otherwise null.
            /// </summary>
            private static FilePath SearchForDependency(DirectoryPath searchDirectory, string assemblyMatcher)
            {
                FilePath? filePath = SearchForDependencies(searchDirectory, assemblyMatcher).FirstOrDefault();

                if (filePath is null || string.IsNullOrEmpty((string)filePath))
                    return null!;

                FilePath foundFilePath = FilePath.FromString((string)filePath);

                return foundFilePath.Exists ? foundFilePath : null!;
            }

            private static IEnumerable<FilePath> SearchForDependencies(DirectoryPath searchDirectory, string assemblyName)
            {
                if (!searchDirectory.Exists)
                    return Enumerable.Empty<FilePath>();

                string releasePattern = $"/release/**/{assemblyName}";
                string debugPattern = $"/debug/**/{assemblyName}";
                IEnumerable<FilePath>? foundFiles = searchDirectory.FindFiles(releasePattern, debugPattern)?.Select(f => new FilePath(f)) ?? Enumerable.Empty<FilePath>();

                return foundFiles;
            }
        }
    }
}
