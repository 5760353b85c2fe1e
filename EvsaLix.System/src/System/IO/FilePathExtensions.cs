namespace System.IO
{
    /// <summary>
    /// Contains extensions for <see cref="FilePath" />.
    /// </summary>
    public static class FilePathExtensions
    {
        /// <summary>
        /// Changes the directory which contains the file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="directoryPath">The directory where the file should be placed.</param>
        /// <returns>
        /// A file path to the file.
        /// </returns>
        public static FilePath ChangeDirectory(this FilePath filePath, DirectoryPath directoryPath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            if (directoryPath == null)
            {
                throw new ArgumentNullException(nameof(directoryPath));
            }

            // Only the file name survives; the original folder is dropped completely, e.g.
            // "a\b\c.txt" with "d" gives "d\c.txt".
            return new FilePath(directoryPath.CombineWithFilePath(filePath.FileName));
        }

        /// <summary>
        /// Changes the extension of the file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="extension">The new extension.</param>
        /// <returns>The modified file path.</returns>
        public static FilePath ChangeExtension(this FilePath filePath, string extension)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            if (string.IsNullOrWhiteSpace(extension))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(extension));
            }

            // Path.ChangeExtension accepts the extension with or without a leading dot, e.g.
            // "a.txt" with "md" or ".md" gives "a.md".
            return new FilePath(Path.ChangeExtension(filePath, extension));
        }

        /// <summary>
        /// Changes the name of the file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="name">The file name.</param>
        /// <returns>The modified file path.</returns>
        public static FilePath ChangeName(this FilePath filePath, string name)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(name));
            }

            // Directory is null for a bare file name such as "a.txt", so the new name is used alone.
            if (filePath.Directory == null)
            {
                return new FilePath(name);
            }

            return new FilePath(filePath.Directory.CombineWithFilePath(name));
        }

        /// <summary>
        /// Copies the file to the specified destination.
        /// </summary>
        /// <param name="sourceFilePath">The source file to copy.</param>
        /// <param name="destinationFilePath">The destination to copy the file to.</param>
        /// <param name="fileOverwriteChoice">An optional parameter to specify whether to overwrite a destination file if it already exists.</param>
        /// <returns>The path to the destination file.</returns>
        public static FilePath CopyTo(this FilePath sourceFilePath, FilePath destinationFilePath, FileOverwriteChoice fileOverwriteChoice = FileOverwriteChoice.DoNotOverwrite)
        {
            if (sourceFilePath == null)
            {
                throw new ArgumentNullException(nameof(sourceFilePath));
            }

            if (destinationFilePath == null)
            {
                throw new ArgumentNullException(nameof(destinationFilePath));
            }

            // The implicit string conversion feeds FullPath to File.Copy, which throws IOException
            // when the destination exists and overwrite is off.
            File.Copy(sourceFilePath, destinationFilePath, fileOverwriteChoice == FileOverwriteChoice.Overwrite);
            return destinationFilePath;
        }

        /// <summary>
        /// Copies the file to the specified destination directory.
        /// </summary>
        /// <param name="filePath">The source file to move.</param>
        /// <param name="directoryPath">The destination directory to where the file will be copied to.</param>
        /// <param name="fileOverwriteChoice">An optional parameter to specify whether to overwrite a destination file if it already exists.</param>
        /// <returns>
        /// The destination <see cref="FilePath" />.
        /// </returns>
        public static FilePath CopyToDirectory(this FilePath filePath, DirectoryPath directoryPath, FileOverwriteChoice fileOverwriteChoice = FileOverwriteChoice.DoNotOverwrite)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            if (directoryPath == null)
            {
                throw new ArgumentNullException(nameof(directoryPath));
            }

            // The destination keeps the source file name inside the target directory.
            var destination = filePath.ChangeDirectory(directoryPath);
            File.Copy(filePath, destination, fileOverwriteChoice == FileOverwriteChoice.Overwrite);
            return destination;
        }

        /// <summary>
        /// Moves the file to the specified destination.
        /// </summary>
        /// <param name="filePath">The source file to move.</param>
        /// <param name="destinationFilePath">The destination to move the file to.</param>
        /// <param name="fileOverwriteChoice">An optional parameter to specify whether to overwrite a destination file if it already exists.</param>
        /// <exception cref="InvalidOperationException">If the file cannot be overwritten.</exception>
        /// <returns>The path of the moved file.</returns>
        public static FilePath MoveTo(this FilePath filePath, FilePath destinationFilePath, FileOverwriteChoice fileOverwriteChoice = FileOverwriteChoice.DoNotOverwrite)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            if (destinationFilePath == null)
            {
                throw new ArgumentNullException(nameof(destinationFilePath));
            }

            // Overwrite is done by moving the existing file aside first, since File.Move on this
            // framework cannot replace an existing file.
            if (destinationFilePath.Exists && fileOverwriteChoice == FileOverwriteChoice.DoNotOverwrite)
            {
                throw new InvalidOperationException("The file already exists.");
            }

            // The check runs again because the earlier test only throws; when overwrite is
            // allowed, an existing target is set aside here and restored if the move fails.
            if (destinationFilePath.Exists)
            {
                var backupPath = destinationFilePath.FullPath + "." + Guid.NewGuid().ToString("N") + ".tmp";
                File.Move(destinationFilePath, backupPath);
                try
                {
                    File.Move(filePath, destinationFilePath);
                }
                catch
                {
                    File.Move(backupPath, destinationFilePath);
                    throw;
                }

                File.Delete(backupPath);
                return destinationFilePath;
            }

            // No target exists, so the file is moved directly.
            File.Move(filePath, destinationFilePath);
            return destinationFilePath;
        }

        /// <summary>
        /// Moves the file to the specified destination.
        /// </summary>
        /// <param name="filePath">The source file to move.</param>
        /// <param name="directoryPath">The destination directory to move the file to.</param>
        /// <param name="fileOverwriteChoice">An optional parameter to specify whether to overwrite a destination file if it already exists.</param>
        /// <returns>The new <see cref="FilePath" />.</returns>
        public static FilePath MoveToDirectory(this FilePath filePath, DirectoryPath directoryPath, FileOverwriteChoice fileOverwriteChoice = FileOverwriteChoice.DoNotOverwrite)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            if (directoryPath == null)
            {
                throw new ArgumentNullException(nameof(directoryPath));
            }

            var destinationFilePath = filePath.ChangeDirectory(directoryPath);
            // MoveTo applies the same overwrite rules and throws InvalidOperationException when
            // the target exists and overwrite is off.
            filePath.MoveTo(destinationFilePath, fileOverwriteChoice);
            return destinationFilePath;
        }

        /// <summary>
        /// Throws if a file does not exist.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <exception cref="FileNotFoundException">Thrown when filePath does not exist on the file system.</exception>
        /// <returns>The file path.</returns>
        public static FilePath VerifyExistence(this FilePath filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            if (!filePath.Exists)
            {
                throw new FileNotFoundException("The file does not exist", filePath.FullPath);
            }

            return filePath;
        }

        /// <summary>
        /// Collapses the relative parts of the file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>The collapsed file path.</returns>
        public static FilePath Collapse(this FilePath filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            // GetFullPath resolves "." and ".." against the process's current directory, so the
            // result is always absolute.
            return FilePath.FromString(Path.GetFullPath(filePath));
        }

        /// <summary>
        /// Makes the file path absolute.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>The absolute file path.</returns>
        public static FilePath MakeAbsolute(this FilePath filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            // This is the same call as Collapse, so both methods return identical results.
            return FilePath.FromString(Path.GetFullPath(filePath));
        }

        /// <summary>
        /// Determines whether the file path has the specified extension.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="extension">The extension, with or without a leading dot.</param>
        /// <returns><c>true</c> if the extensions match, ignoring case.</returns>
        public static bool HasExtension(this FilePath filePath, string extension)
        {
            // filePath is not checked for null, so a null receiver throws NullReferenceException
            // when its Extension is read.
            if (string.IsNullOrWhiteSpace(extension))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(extension));
            }

            // Trimming dots on both sides lets "txt" and ".txt" match the same file; a file with
            // no extension gives "", which never matches a non-blank argument.
            var expected = extension.Trim('.');
            var actual = filePath.Extension.Trim('.');
            return string.Equals(actual, expected, StringComparison.OrdinalIgnoreCase);
        }
    }
}
