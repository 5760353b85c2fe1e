/*
 * Finds assembly files across a list of search directories fixed at construction. Each given
 * directory is mapped to a net481 build folder, and the original directories are appended after
 * the mapped ones so plain executables and configs still resolve. An empty list is replaced by the
 * running directory alone. FindAssembly first tries the name as an exact file in every directory
 * and its bitness-specific runtime subfolder, and only then treats it as a search pattern;
 * FindAssemblies gathers every pattern match from all directories.
 */
namespace EvsaLix.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using EvsaLix;
    using EvsaLix.Extensions;

    public class FrameworkDependentAssemblyFinder : IAssemblyFinder
    {
        /// <summary>
        /// Computed once on type initialization, taking the first non-null running directory of the
        /// calling, executing, then entry assembly.
        /// </summary>
        private static readonly DirectoryPath RunningDirectory = Assembly.GetCallingAssembly().GetRunningDirectory() ??
                                                                 Assembly.GetExecutingAssembly().GetRunningDirectory() ??
                                                                 Assembly.GetEntryAssembly().GetRunningDirectory();
        /// <summary>
        /// Used both to strip a trailing runtime folder from given directories and as the subfolder
        /// probed under each search directory.
        /// </summary>
        private static readonly string RuntimeDirectoryName = Environment.Is64BitProcess ? "win-x64" : "win-x86";

        private IList<DirectoryPath> _searchDirectories;

        private const string FRAMEWORK_DIRECTORY_NAME = "net481";

        public FrameworkDependentAssemblyFinder(IEnumerable<DirectoryPath> searchDirectories)
        {
            // The enumerable is copied into a list, while the params overload stores the array
            // itself; both are replaced by ConfigureSearchDirectories.
            _searchDirectories = searchDirectories?.ToList() ?? throw new ArgumentNullException(nameof(searchDirectories));

            ConfigureSearchDirectories();
        }

        public FrameworkDependentAssemblyFinder(params DirectoryPath[] searchDirectories)
        {
            _searchDirectories = searchDirectories ?? throw new ArgumentNullException(nameof(searchDirectories));

            ConfigureSearchDirectories();
        }

        private void ConfigureSearchDirectories()
        {
            // An empty list gets no framework mapping; only the running directory is searched.
            if (_searchDirectories.Any() == false)
            {
                _searchDirectories = new[] { RunningDirectory };
                return;
            }

            // For each directory, an existing s\net481 is preferred, then s\Release\net481, else
            // s\bin\Release\net481 even if missing. The appended originals follow, and duplicates
            // are removed. Example: C:\app\win-x64 in a 64-bit process becomes C:\app, then
            // C:\app\net481 if it exists.
            _searchDirectories = _searchDirectories
                .Select(s =>
                {
                    // C:\temp\SampleApp\win-iox64 --> C:\temp\SampleApp
                    if (s.DirectoryName.CaseInsensitiveEquals(RuntimeDirectoryName))
                    {
                        s = s.Parent;
                    }
                    // A directory already named net481 is kept as is, without probing deeper.
                    if (s.DirectoryName.CaseInsensitiveEquals(FRAMEWORK_DIRECTORY_NAME))
                    {
                        return s;
                    }

                    DirectoryPath path = s.CombineWith(FRAMEWORK_DIRECTORY_NAME);
                    if (path.Exists)
                    {
                        return path;
                    }
                    string configuration = "Release";
                    DirectoryPath path2 = s.CombineWith(configuration,
                            FRAMEWORK_DIRECTORY_NAME);
                    if (path2.Exists)
                    {
                        return path2;
                    }
                    // Non-existent fallback; pattern searches skip missing directories, and
                    // exact-name checks simply find no file there.
                    return s.CombineWith("bin/" + configuration + "/net481");
                })
                .Concat(_searchDirectories)    // Concat the entire list in order to find EXE and configs
                .Distinct(Extensions.Compare.ByEquality<DirectoryPath>((a, b) => a.Equals(b)))
                .ToList();
        }

        /// <inheritdoc />
        public FilePath FindAssembly(string assemblyName)
        {
            // Find the first file match in all of the search directories
            foreach (var searchDirectory in _searchDirectories)
            {
                // Start at base directory
                var filePath = searchDirectory.CombineWithFilePath(assemblyName);
                // The first pass is exact names only, checking the base directory before its
                // runtime subfolder, directory by directory in list order.
                if (filePath.Exists)
                {
                    return filePath;
                }
                filePath = searchDirectory.CombineWith(RuntimeDirectoryName)
                    .CombineWithFilePath(assemblyName);
                if (filePath.Exists)
                {
                    return filePath;
                }
            }

            // Reached only when no directory holds an exact match; the name is now used as a
            // Directory.GetFiles pattern, so wildcards work.
            foreach (var searchDirectory in _searchDirectories)
            {
                FilePath foundPath = FindSingleMatch(searchDirectory, assemblyName);
                if (foundPath != null)
                {
                    return foundPath;
                }
                foundPath = FindSingleMatch(searchDirectory.CombineWith(RuntimeDirectoryName), assemblyName);
                if (foundPath != null)
                {
                    return foundPath;
                }
            }

            // Null, not an exception, signals that nothing matched.
            return null;
        }

        /// <inheritdoc />
        public IReadOnlyList<FilePath> FindAssemblies(string assemblyMatch)
        {
            // Union across directories compares whole paths, so the same file name in two
            // different directories yields two entries.
            return _searchDirectories.Aggregate(new List<FilePath>() as IEnumerable<FilePath>,
                    (files, directory) => files.Union(FindAllMatches(directory, assemblyMatch)))
                .Distinct()
                .ToList();
        }

        private static FilePath FindSingleMatch(DirectoryPath searchDirectory, string assemblyMatcher)
        {
            // Returns null for a missing directory rather than letting Directory.GetFiles throw.
            if (!searchDirectory.Exists)
            {
                return null;
            }
            var files = Directory.GetFiles(searchDirectory, assemblyMatcher, SearchOption.TopDirectoryOnly);
            // GetFiles does not guarantee an order, so with several matches the chosen file is not
            // fixed.
            var foundPath = files.FirstOrDefault();
            if (!string.IsNullOrEmpty(foundPath))
            {
                return FilePath.FromString(foundPath);
            }
            return null;
        }


        /// <Summary>
        ///     Finds all dependencies within the searchDirectory
        /// </Summary>
        /// <param name="searchDirectory">The searchDirectory to look for files in</param>
        /// <param name="assemblyName">Assembly name.</param>
        private static IEnumerable<FilePath> FindAllMatches(DirectoryPath searchDirectory, string assemblyName)
        {
            if (!searchDirectory.Exists)
            {
                return Enumerable.Empty<FilePath>();
            }

            var results1 = FindMatches(searchDirectory, assemblyName).Select(m => new FilePath(m));
            var results2 = FindMatches(searchDirectory.CombineWith(RuntimeDirectoryName), assemblyName).Select(m => new FilePath(m));
            // Matches compare by file name ignoring case, so a runtime-subfolder file sharing a
            // name with a base-directory file is dropped and the base one kept.
            return results1.Union(results2, Extensions.Compare.ByEquality<FilePath>((fp1, fp2) => fp1.FileName.CaseInsensitiveEquals(fp2.FileName)));
        }

        private static IEnumerable<string> FindMatches(DirectoryPath searchDirectory, params string[] patterns)
        {
            return patterns.SelectMany(p => FileFinder.FindFiles(searchDirectory, p));
        }

    }
}
