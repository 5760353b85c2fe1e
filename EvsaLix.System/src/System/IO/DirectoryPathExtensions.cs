using System.Security;

namespace System.IO;

/// <summary>
/// Path extension methods.
/// </summary>
/// <seealso>
///     <cref ref="https://github.com/cake-build/cake/blob/develop/src/Cake.Core/IO/PathExtensions.cs" />
/// </seealso>
public static class DirectoryPathExtensions
{
    /// <summary>
    /// Combines the directory path with another <see cref="DirectoryPath" />.
    /// </summary>
    /// <param name="sourceDirectoryPath">The base directory path.</param>
    /// <param name="directoryPath">The directory path to combine with.</param>
    /// <returns>A combined <see cref="DirectoryPath" />.</returns>
    public static DirectoryPath CombineWith(
        this DirectoryPath sourceDirectoryPath,
        DirectoryPath directoryPath)
    {
        if (sourceDirectoryPath == null) throw new ArgumentNullException(nameof(sourceDirectoryPath));
        if (directoryPath == null) throw new ArgumentNullException(nameof(directoryPath));
        // Combining with an absolute path would discard the base path, so absolute arguments are
        // refused.
        if (!directoryPath.IsRelative)
            throw new InvalidOperationException("The directory must be a relative path.");

        return new DirectoryPath(System.IO.Path.Combine(sourceDirectoryPath, directoryPath));
    }

    /// <summary>
    /// Combines the directory path with other <see cref="DirectoryPath" />.
    /// </summary>
    /// <param name="sourceDirectoryPath">The base directory path.</param>
    /// <param name="directoryPaths">The directory paths to combine with.</param>
    /// <returns>A combined <see cref="DirectoryPath" />.</returns>
    public static DirectoryPath CombineWith(
        this DirectoryPath sourceDirectoryPath,
        params DirectoryPath[] directoryPaths)
    {
        if (sourceDirectoryPath == null) throw new ArgumentNullException(nameof(sourceDirectoryPath));
        if (directoryPaths == null) throw new ArgumentNullException(nameof(directoryPaths));

        // The paths are applied from left to right, and every one of them must be relative. An
        // empty array returns the source unchanged.
        foreach (var directoryPath in directoryPaths)
            sourceDirectoryPath = sourceDirectoryPath.CombineWith(directoryPath);

        return sourceDirectoryPath;
    }

    /// <summary>
    /// Combines the directory path with a <see cref="FilePath" />.
    /// </summary>
    /// <param name="directoryPath">The base directory path.</param>
    /// <param name="filePath">The file path to combine with.</param>
    /// <returns>A combined path.</returns>
    public static FilePath CombineWithFilePath(this DirectoryPath directoryPath, FilePath filePath)
    {
        if (directoryPath == null) throw new ArgumentNullException(nameof(directoryPath));
        if (filePath == null) throw new ArgumentNullException(nameof(filePath));
        if (!filePath.IsRelative)
            throw new InvalidOperationException("The file must be a relative path.");

        return new FilePath(System.IO.Path.Combine(directoryPath, filePath));
    }

    /// <summary>
    /// Copies the directory with an error action
    /// </summary>
    /// <param name="directoryPath">The current source directory path</param>
    /// <param name="destinationDirectory">The destination directory path</param>
    /// <param name="errorAction">The error action like writing to log</param>
    /// <exception cref="ArgumentNullException">
    /// directoryPath
    /// or
    /// destinationDirectory
    /// or
    /// errorAction
    /// </exception>
    public static void TryCopyTo(this DirectoryPath directoryPath,
        DirectoryPath destinationDirectory,
        Action<FilePath>? errorAction)
    {
        void DirectoryCopy(string sourceDirName, string destDirName)
        {
            var directoryInfo = new DirectoryInfo(sourceDirName);

            if (!directoryInfo.Exists)
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: "
                                                     + sourceDirName);

            // The list of subdirectories is read before the destination is created. A destination
            // nested inside the source is therefore not copied into itself.
            var directoryInfoList = directoryInfo.GetDirectories();

            if (!Directory.Exists(destDirName))
                Directory.CreateDirectory(destDirName);

            var fileInfoList = directoryInfo.GetFiles();

            foreach (var item in fileInfoList)
            {
                var destinationFilePath = System.IO.Path.Combine(destDirName, item.Name);
                // With a handler, files overwrite and failures are reported. Without one, an
                // existing file throws. This method always requires a handler, though.
                if (errorAction is not null)
                    TryCopyFile(item, destinationFilePath, errorAction);
                else
                    item.CopyTo(destinationFilePath, false);
            }

            foreach (var info in directoryInfoList)
            {
                var tempPath = System.IO.Path.Combine(destDirName, info.Name);
                DirectoryCopy(info.FullName, tempPath);
            }
        }

        if (directoryPath == null)
            throw new ArgumentNullException(nameof(directoryPath));
        if (destinationDirectory == null)
            throw new ArgumentNullException(nameof(destinationDirectory));
        // The handler is checked after the local function is declared, but before any copying
        // starts.
        if (errorAction == null)
            throw new ArgumentNullException(nameof(errorAction));

        // invoke private method since you have already verified args
        DirectoryCopy(directoryPath, destinationDirectory);
    }

    /// <summary>
    /// Copies a file, overwriting the destination, and reports a failed copy to the error action.
    /// </summary>
    /// <param name="fileInfo">The file to copy</param>
    /// <param name="destination">The destination file path</param>
    /// <param name="errorAction">The error action like writing to log</param>
    private static void TryCopyFile(FileInfo fileInfo, string destination, Action<FilePath> errorAction)
    {
        if (fileInfo == null)
            throw new ArgumentNullException(nameof(fileInfo));
        if (destination == null)
            throw new ArgumentNullException(nameof(destination));
        if (errorAction == null)
            throw new ArgumentNullException(nameof(errorAction));

        try
        {
            // The destination is overwritten. Each listed failure is reported by the source path
            // and copying continues. Other exceptions propagate.
            fileInfo.CopyTo(destination, true);
        }
        catch (ArgumentNullException)
        {
            errorAction(fileInfo.FullName);
        }
        catch (ArgumentException)
        {
            errorAction(fileInfo.FullName);
        }
        catch (SecurityException)
        {
            errorAction(fileInfo.FullName);
        }
        catch (UnauthorizedAccessException)
        {
            errorAction(fileInfo.FullName);
        }
        catch (IOException)
        {
            errorAction(fileInfo.FullName);
        }
    }

    /// <summary>
    /// Copies a directory to another directory
    /// </summary>
    /// <param name="directoryPath">The current source directory path</param>
    /// <param name="destinationDirectory">The destination directory path</param>
    /// <exception cref="System.ArgumentNullException">
    /// directoryPath
    /// or
    /// destinationDirectory
    /// </exception>
    public static void CopyTo(this DirectoryPath directoryPath, DirectoryPath destinationDirectory)
    {
        void DirectoryCopy(string sourceDirName, string destDirName)
        {
            var directoryInfo = new DirectoryInfo(sourceDirName);

            if (!directoryInfo.Exists)
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: "
                                                     + sourceDirName);

            var directoryInfoList = directoryInfo.GetDirectories();

            if (!Directory.Exists(destDirName))
                Directory.CreateDirectory(destDirName);

            var fileInfoList = directoryInfo.GetFiles();

            foreach (var item in fileInfoList)
            {
                var destinationFilePath = System.IO.Path.Combine(destDirName, item.Name);
                // Existing destination files are not overwritten, so copying onto a populated
                // folder throws IOException partway through, leaving a partial copy.
                item.CopyTo(destinationFilePath, false);
            }

            foreach (var info in directoryInfoList)
            {
                var tempPath = System.IO.Path.Combine(destDirName, info.Name);
                DirectoryCopy(info.FullName, tempPath);
            }
        }

        if (directoryPath == null)
            throw new ArgumentNullException(nameof(directoryPath));
        if (destinationDirectory == null)
            throw new ArgumentNullException(nameof(destinationDirectory));

        // invoke private method since you have already verified args
        DirectoryCopy(directoryPath, destinationDirectory);
    }

    /// <summary>
    /// Empties this directory path by recursively removing all files and empty sub directories.
    /// </summary>
    /// <param name="directoryPath">Directory path to empty.</param>
    public static void Empty(this DirectoryPath directoryPath)
    {
        if (directoryPath == null)
            throw new ArgumentNullException(nameof(directoryPath));
        // Empty deletes the folder and recreates it. The result is a fresh folder, which loses its
        // original attributes and ACLs.
        directoryPath.Delete();
        directoryPath.Touch();
    }

    /// <summary>
    /// Tries to delete a directory and return a value indicating if it succeeded
    /// </summary>
    /// <param name="directoryPath">Directory path to try to delete.</param>
    /// <returns>True if directory is successfully deleted otherwise returns false.</returns>
    public static bool TryDelete(this DirectoryPath directoryPath)
    {
        if (directoryPath == null)
            throw new ArgumentNullException(nameof(directoryPath));

        // Only the listed exception types become false. Anything else still propagates.
        try
        {
            directoryPath.Delete();
            return true;
        }
        catch (ArgumentNullException)
        {
            return false;
        }
        catch (ArgumentException)
        {
            return false;
        }
        catch (SecurityException)
        {
            return false;
        }
        catch (UnauthorizedAccessException)
        {
            return false;
        }
        catch (IOException)
        {
            return false;
        }
    }

    /// <summary>
    /// Tires to empties this directory path by recursively removing all files and empty sub directories.
    /// </summary>
    /// <param name="directoryPath">Directory path to empty.</param>
    /// <returns>Returns true if directory is empties successfully.</returns>
    public static bool TryEmpty(this DirectoryPath directoryPath)
    {
        if (directoryPath == null)
            throw new ArgumentNullException(nameof(directoryPath));
        if (!directoryPath.TryDelete())
            return false;
        // Touch can still throw, for example when access is denied.
        directoryPath.Touch();
        return true;
    }

    /// <summary>
    /// Collapses the directory path
    /// </summary>
    /// <param name="directoryPath">The directory path</param>
    /// <returns>The collapsed directory path.</returns>
    public static DirectoryPath Collapse(this DirectoryPath directoryPath)
    {
        if (directoryPath == null)
            throw new ArgumentNullException(nameof(directoryPath));

        // This resolves "." and ".." segments. A relative path is resolved against the current
        // directory.
        return System.IO.Path.GetFullPath(directoryPath);
    }

    /// <summary>
    /// Converts the directory path to an absolute path.
    /// </summary>
    /// <param name="filePath">The directory path</param>
    /// <returns>The absolute path to the directory.</returns>
    public static DirectoryPath MakeAbsolute(this DirectoryPath filePath)
    {
        if (filePath == null)
            throw new ArgumentNullException(nameof(filePath));

        return System.IO.Path.GetFullPath(filePath);
    }

    /// <summary>
    /// Locates the parent of the specified directory
    /// </summary>
    /// <param name="directoryPath">The current directory path</param>
    /// <param name="matcher">A function that determines whether or not the provided directory while walking up the directory tree is a match or not.</param>
    /// <returns>The first matching parent, null if not found</returns>
    /// <exception cref="ArgumentNullException">
    /// directoryPath
    /// or
    /// matcher
    /// </exception>
    public static DirectoryPath? FindParent(this DirectoryPath directoryPath, Func<DirectoryPath, bool> matcher)
    {
        if (directoryPath == null)
            throw new ArgumentNullException(nameof(directoryPath));
        if (matcher == null)
            throw new ArgumentNullException(nameof(matcher));

        var parent = directoryPath.Parent;
        if (parent == null)
            return null;

        if (matcher(parent))
            return parent;

        // The search walks upward from the immediate parent, and the starting directory itself is
        // never tested. Recursion depth equals the number of path levels.
        return parent.FindParent(matcher);
    }
}
