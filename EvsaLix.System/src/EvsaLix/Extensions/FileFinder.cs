using System.IO;
using System.Reflection;
using Microsoft.Extensions.FileSystemGlobbing;
using Microsoft.Extensions.FileSystemGlobbing.Abstractions;

namespace EvsaLix.Extensions;

/// <summary>
/// Provides a means to locate files in the file system given constraint parameters.
/// </summary>
public static class FileFinder
{
    /// <summary>
    /// Resolved once on first use and cached for the life of the process.
    /// </summary>
    private static readonly Lazy<string> LazyCurrentDirectory = new(() => (string)Assembly.GetExecutingAssembly().GetRunningDirectory());

    internal static string CurrentDirectory => LazyCurrentDirectory.Value;

    public static IEnumerable<string> FindFiles(this DirectoryPath directory, params string[] patterns)
    {
        // Compares against the default value of DirectoryPath, which stands in for a missing
        // argument.
        if (directory == default)
        {
            throw new ArgumentNullException(nameof(directory));
        }

        if (patterns == null)
        {
            throw new ArgumentNullException(nameof(patterns));
        }

        return TryFindFiles(directory.FullPath, patterns);
    }

    /// <summary>
    /// Attempts to find files using the given file patterns starting with
    /// the current directory. The current directory is assumed to be the root
    /// if not other discover heuristics are found to override. Typically, this
    /// is used in this library variant to help tests find testing files by
    /// looking in the directory structure and finding them.
    /// </summary>
    /// <param name="patterns">
    /// A set of file patterns to look for, such as *.* or *.cs.
    /// </param>
    /// <returns>
    /// A list of all found items, not directories or that just match the given
    /// patterns.
    /// </returns>
    public static IEnumerable<string> FindFiles(params string[] patterns)
    {
        // Walks upward from the assembly directory and returns the first level with any match, so
        // files nearer the start win over ones higher up.
        var exitLoop = false;
        var currentDirectory = CurrentDirectory;
        while (!exitLoop)
        {
            // Searching uses the patterns as given, which can include subdirectories, so a level
            // also matches files below it.
            var files = TryFindFiles(currentDirectory, patterns).ToList();
            if (!files.IsEmpty())
            {
                return files;
            }

            // A directory that looks like a repository or solution root ends the walk after it has
            // been searched, so files above it are never found.
            if (IsRootDirectory(currentDirectory))
            {
                exitLoop = true;
            }
            else
            {
                currentDirectory = Path.GetDirectoryName(currentDirectory);
                // Path.GetDirectoryName returns null at the file system root, which also ends the
                // walk.
                exitLoop = currentDirectory is null;
            }
        }

        // No match at any level yields an empty list, not null.
        return new List<string>();
    }

    /// <summary>
    /// Any one marker is enough: a .git folder, a .git* file, nuget.config, global.json,
    /// packages.props or .editorconfig.
    /// </summary>
    private static bool IsRootDirectory(string currentDirectory)
    {
        // Git
        if (Directory.GetDirectories(currentDirectory, ".git").Any())
        {
            return true;
        }

        if (Directory.GetFiles(currentDirectory, ".git*").Any())
        {
            return true;
        }

        // Other Heuristics
        if (Directory.GetFiles(currentDirectory, "nuget.config").Any())
        {
            return true;
        }

        if (Directory.GetFiles(currentDirectory, "global.json").Any())
        {
            return true;
        }

        if (Directory.GetFiles(currentDirectory, "packages.props").Any())
        {
            return true;
        }

        return Directory.GetFiles(currentDirectory, ".editorconfig").Any();
    }

    private static IEnumerable<string> TryFindFiles(string directory, params string[] patterns)
    {
        // Matching ignores case, so *.CS and *.cs behave the same.
        var matcher = new Matcher(StringComparison.OrdinalIgnoreCase);
        matcher.AddIncludePatterns(patterns);

        var result = matcher.Execute(new DirectoryInfoWrapper(new DirectoryInfo(directory)));
        // Matcher paths are relative to the search root; combining them gives full paths under the
        // searched directory.
        return result.HasMatches
            ? result.Files.Select(f => Path.Combine(directory, f.Path))
            : Enumerable.Empty<string>();
    }
}
