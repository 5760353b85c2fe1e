namespace System.IO
{
    /// <summary>
    /// Provides <see cref="File" /> and <see cref="Directory" /> abstractions.
    /// </summary>
    public class FileSystem : IFileSystem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystem" /> class with the specified
        /// <see cref="IFile" />, <see cref="IDirectory" />, and <see cref="IPath" />.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="directory">The directory.</param>
        /// <param name="path">The path.</param>
        public FileSystem(IFile file, IDirectory directory, IPath path)
        {
            File = file;
            Directory = directory;
            Path = path;
        }

        /// <summary>
        /// Gets the default <see cref="IFileSystem" /> implementation.
        /// </summary>
        public static IFileSystem Default
        {
            // Every read builds a fresh instance, so two reads of Default are never the same
            // object.
            get { return new FileSystem(new FileWrapper(), new DirectoryWrapper(), new PathWrapper()); }
        }

        /// <summary>
        /// Gets the <see cref="IDirectory" /> abstraction.
        /// </summary>
        public IDirectory Directory { get; }

        /// <summary>
        /// Gets the  <see cref="IFile" /> abstraction.
        /// </summary>
        public IFile File { get; }

        /// <summary>
        /// Gets the  <see cref="IPath" /> abstraction.
        /// </summary>
        public IPath Path { get; }

        /// <summary>
        /// Gets the <see cref="IFileSystem" /> for an <see cref="System.IO.IsolatedStorage.IsolatedStorageFile" />.
        /// </summary>
        /// <param name="isolatedStorage">The IsolatedStorageFile to create the file system for.</param>
        /// <returns>The file system.</returns>
        public static IFileSystem ForIsolatedStorage(System.IO.IsolatedStorage.IsolatedStorageFile isolatedStorage)
        {
            // Path handling stays the ordinary PathWrapper; only file and directory operations go
            // through the isolated store.
            return new FileSystem(
                new IsolatedStorageFileWrapper(isolatedStorage),
                new IsolatedStorageDirectoryWrapper(isolatedStorage),
                new PathWrapper());
        }
    }
}
