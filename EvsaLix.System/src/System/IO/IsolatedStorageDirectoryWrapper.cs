/*
 * Implements the directory abstraction over one IsolatedStorageFile store given at construction.
 * Listing methods build a "path\*" or "path\pattern" filter and pass it to the store's name
 * queries, which return bare names rather than full paths. Recursive listings first gather the
 * start directory and every directory below it with a breadth-first walk, run the pattern in each,
 * and drop duplicate names. Recursive deletion removes files, then subdirectories, then the
 * directory itself. The Get* array methods only materialize the matching Enumerate* results, and
 * operations the store has no counterpart for throw NotSupportedException or return fixed values.
 */
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;

namespace System.IO
{
    /// <summary>
    /// Wraps directory operations for an isolated storage.
    /// </summary>
    public sealed class IsolatedStorageDirectoryWrapper : IDirectory
    {
        /// <summary>
        /// The isolated storage.
        /// </summary>
        private readonly IsolatedStorageFile _isolatedStorage;

        /// <summary>
        /// Initializes a new instance of the <see cref="IsolatedStorageDirectoryWrapper" /> class.
        /// </summary>
        /// <param name="isolatedStorage">The isolated storage.</param>
        public IsolatedStorageDirectoryWrapper(IsolatedStorageFile isolatedStorage)
        {
            // The store is kept without a null check, so a null store fails only when a method
            // first uses it.
            _isolatedStorage = isolatedStorage;
        }

        /// <inheritdoc />
        public DirectoryInfo CreateDirectory(string path)
        {
            _isolatedStorage.CreateDirectory(path);

            // The store's CreateDirectory gives back nothing to wrap, so callers always receive
            // null here and can rely only on the directory being created.
            return null;
        }

        /// <inheritdoc />
        public void Delete(string path)
        {
            _isolatedStorage.DeleteDirectory(path);
        }

        /// <inheritdoc />
        public void Delete(string path, bool recursive)
        {
            if (recursive)
            {
                // Recursion empties the directory first; without it the store's own delete is used
                // as is.
                DeleteDirectoryRecursively(path);
            }
            else
            {
                Delete(path);
            }
        }

        /// <inheritdoc />
        public IEnumerable<string> EnumerateDirectories(string path)
        {
            // The "*" filter lists direct children by bare name: path "data" gives filter "data\*"
            // and may yield "logs", not "data\logs".
            return _isolatedStorage.GetDirectoryNames(path + "\\*");
        }

        /// <inheritdoc />
        public IEnumerable<string> EnumerateDirectories(string path, string searchPattern)
        {
            // The pattern is appended after a backslash, so its wildcards apply only to names
            // directly inside path.
            return _isolatedStorage.GetDirectoryNames(path + "\\" + searchPattern);
        }

        /// <inheritdoc />
        public IEnumerable<string> EnumerateDirectories(string path, string searchPattern, SearchOption searchOption)
        {
            if (searchOption == SearchOption.TopDirectoryOnly)
            {
                return EnumerateDirectories(path, searchPattern);
            }

            // Recursive search runs the pattern in path and every directory below it, and the
            // result is flattened with duplicates removed.
            var paths = new List<string>();
            // Each entry from GetDirectoryPathsFrom is already a combined path, so the
            // non-recursive overload can query it directly.
            foreach (var dir in GetDirectoryPathsFrom(path))
            {
                paths.AddRange(EnumerateDirectories(dir, searchPattern));
            }

            // Because results are bare names, the same name in two folders collapses: "a\x" and
            // "b\x" both add "x", and only one "x" survives.
            return paths.Distinct().ToList();
        }

        /// <inheritdoc />
        public IEnumerable<string> EnumerateFileSystemEntries(string path)
        {
            // Union drops duplicates, so a file and a directory with the same name appear once.
            return EnumerateDirectories(path).Union(EnumerateFiles(path));
        }

        /// <inheritdoc />
        public IEnumerable<string> EnumerateFileSystemEntries(string path, string searchPattern)
        {
            return EnumerateDirectories(path, searchPattern).Union(EnumerateFiles(path, searchPattern));
        }

        /// <inheritdoc />
        public IEnumerable<string> EnumerateFileSystemEntries(string path, string searchPattern,
            SearchOption searchOption)
        {
            // Both sides use the recursive search, so this inherits their bare-name results and
            // the same name merging.
            return EnumerateDirectories(path, searchPattern, searchOption)
                .Union(EnumerateFiles(path, searchPattern, searchOption));
        }

        /// <inheritdoc />
        public IEnumerable<string> EnumerateFiles(string path)
        {
            return _isolatedStorage.GetFileNames(path + "\\*");
        }

        /// <inheritdoc />
        public IEnumerable<string> EnumerateFiles(string path, string searchPattern)
        {
            return _isolatedStorage.GetFileNames(path + "\\" + searchPattern);
        }

        /// <inheritdoc />
        public IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOption)
        {
            if (searchOption == SearchOption.TopDirectoryOnly)
            {
                return EnumerateFiles(path, searchPattern);
            }

            // The pattern is run in path and every directory below it.
            var paths = new List<string>();
            foreach (var dir in GetDirectoryPathsFrom(path))
            {
                paths.AddRange(EnumerateFiles(dir, searchPattern));
            }

            return paths.Distinct().ToList();
        }

        /// <inheritdoc />
        public bool Exists(string path)
        {
            return _isolatedStorage.DirectoryExists(path);
        }

        /// <inheritdoc />
        public DateTime GetCreationTime(string path)
        {
            // The store reports a DateTimeOffset; this converts it to local time, while the Utc
            // variant below converts the same value to UTC.
            return _isolatedStorage.GetCreationTime(path).LocalDateTime;
        }

        /// <inheritdoc />
        public DateTime GetCreationTimeUtc(string path)
        {
            return _isolatedStorage.GetCreationTime(path).UtcDateTime;
        }

        /// <inheritdoc />
        public string GetCurrentDirectory()
        {
            // The store has no notion of a current directory, so this and SetCurrentDirectory
            // cannot be served.
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public string[] GetDirectories(string path)
        {
            return EnumerateDirectories(path).ToArray();
        }

        /// <inheritdoc />
        public string[] GetDirectories(string path, string searchPattern)
        {
            return EnumerateDirectories(path, searchPattern).ToArray();
        }

        /// <inheritdoc />
        public string[] GetDirectories(string path, string searchPattern, SearchOption searchOption)
        {
            return EnumerateDirectories(path, searchPattern, searchOption).ToArray();
        }

        /// <inheritdoc />
        public string GetDirectoryRoot(string path)
        {
            // Every path reports the store's single root, whatever path is passed in.
            return "\\";
        }

        /// <inheritdoc />
        public string[] GetFileSystemEntries(string path)
        {
            return EnumerateFileSystemEntries(path).ToArray();
        }

        /// <inheritdoc />
        public string[] GetFileSystemEntries(string path, string searchPattern)
        {
            return EnumerateFileSystemEntries(path, searchPattern).ToArray();
        }

        /// <inheritdoc />
        public string[] GetFileSystemEntries(string path, string searchPattern, SearchOption searchOption)
        {
            return EnumerateFileSystemEntries(path, searchPattern, searchOption).ToArray();
        }

        /// <inheritdoc />
        public string[] GetFiles(string path)
        {
            return EnumerateFiles(path).ToArray();
        }

        /// <inheritdoc />
        public string[] GetFiles(string path, string searchPattern)
        {
            return EnumerateFiles(path, searchPattern).ToArray();
        }

        /// <inheritdoc />
        public string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return EnumerateFiles(path, searchPattern, searchOption).ToArray();
        }

        /// <inheritdoc />
        public DateTime GetLastAccessTime(string path)
        {
            return _isolatedStorage.GetLastAccessTime(path).LocalDateTime;
        }

        /// <inheritdoc />
        public DateTime GetLastAccessTimeUtc(string path)
        {
            return _isolatedStorage.GetLastAccessTime(path).UtcDateTime;
        }

        /// <inheritdoc />
        public DateTime GetLastWriteTime(string path)
        {
            return _isolatedStorage.GetLastWriteTime(path).LocalDateTime;
        }

        /// <inheritdoc />
        public DateTime GetLastWriteTimeUtc(string path)
        {
            return _isolatedStorage.GetLastWriteTime(path).UtcDateTime;
        }

        /// <inheritdoc />
        public string[] GetLogicalDrives()
        {
            // The store exposes no drives, so an empty array is returned rather than an exception.
            return Array.Empty<string>();
        }

        /// <inheritdoc />
        public DirectoryInfo GetParent(string path)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void Move(string sourceDirName, string destDirName)
        {
            _isolatedStorage.MoveDirectory(sourceDirName, destDirName);
        }

        /// <inheritdoc />
        public void SetCreationTime(string path, DateTime creationTime)
        {
            // The store offers no way to set timestamps, so all three setters throw.
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void SetCurrentDirectory(string path)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void SetLastAccessTime(string path, DateTime lastAccessTime)
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public void SetLastWriteTime(string path, DateTime lastWriteTime)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Deletes the directory recursively.
        /// </summary>
        /// <param name="dirName">The file path.</param>
        private void DeleteDirectoryRecursively(string dirName)
        {
            // The "*" filter lists only the direct children of dirName, reused below for both
            // files and subdirectories.
            var filterPath = dirName + "\\*";
            var files = _isolatedStorage.GetFileNames(filterPath);
            foreach (var file in files)
            {
                // File names come back bare, so each is combined with dirName before deletion; "a"
                // and "f.txt" delete the file f.txt inside a.
                _isolatedStorage.DeleteFile(Path.Combine(dirName, file));
            }

            var dirs = _isolatedStorage.GetDirectoryNames(filterPath);
            foreach (var dir in dirs)
            {
                // Each subdirectory is emptied by the same method before its own removal, so the
                // walk is depth-first.
                DeleteDirectoryRecursively(Path.Combine(dirName, dir));
            }

            // The directory itself goes last, after its files and subdirectories have been
            // removed.
            _isolatedStorage.DeleteDirectory(dirName);
        }

        /// <summary>
        /// Gets the given path and all directory paths below it.
        /// </summary>
        /// <param name="path">The starting directory.</param>
        /// <returns>A list of the directory paths.</returns>
        private List<string> GetDirectoryPathsFrom(string path)
        {
            // The list is seeded with the start path so recursive searches also cover path itself.
            var list = new List<string> { path };
            // The count is re-read on every pass while AddRange grows the list, so newly found
            // directories are visited too; "root" with "a" and "b", where "a" holds "c", yields
            // root, root\a, root\b, root\a\c.
            for (var i = 0; i < list.Count; i++)
            {
                var dir = list[i];
                // Names are combined with their parent so later passes query full paths rather
                // than bare names.
                list.AddRange(EnumerateDirectories(dir).Select(name => Path.Combine(dir, name)));
            }

            return list;
        }
    }
}
