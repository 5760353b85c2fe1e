namespace System.IO
{
    /// <summary>
    /// Defines an abstraction for the file operations of <see cref="System.IO.File"/>.
    /// </summary>
    public interface IFile
    {
        bool Exists(string path);

        string ReadAllText(string path);

        void WriteAllText(string path, string contents);
    }

    /// <summary>
    /// Defines an abstraction for the directory operations of <see cref="System.IO.Directory"/>.
    /// </summary>
    public interface IDirectory
    {
        DirectoryInfo CreateDirectory(string path);

        bool Exists(string path);
    }

    /// <summary>
    /// Defines an abstraction for the path operations of <see cref="System.IO.Path"/>.
    /// </summary>
    public interface IPath
    {
        string GetDirectoryName(string path);

        string GetExtension(string path);

        string GetFileName(string path);

        string GetFileNameWithoutExtension(string path);
    }

    /// <summary>
    /// <see cref="IFile"/> over <see cref="System.IO.File"/>.
    /// </summary>
    public sealed class FileWrapper : IFile
    {
        public bool Exists(string path) => System.IO.File.Exists(path);

        public string ReadAllText(string path) => System.IO.File.ReadAllText(path);

        public void WriteAllText(string path, string contents) => System.IO.File.WriteAllText(path, contents);
    }

    /// <summary>
    /// <see cref="IDirectory"/> over <see cref="System.IO.Directory"/>.
    /// </summary>
    public sealed class DirectoryWrapper : IDirectory
    {
        public DirectoryInfo CreateDirectory(string path) => System.IO.Directory.CreateDirectory(path);

        public bool Exists(string path) => System.IO.Directory.Exists(path);
    }

    /// <summary>
    /// <see cref="IPath"/> over <see cref="System.IO.Path"/>.
    /// </summary>
    public sealed class PathWrapper : IPath
    {
        public string GetDirectoryName(string path) => System.IO.Path.GetDirectoryName(path);

        public string GetExtension(string path) => System.IO.Path.GetExtension(path);

        public string GetFileName(string path) => System.IO.Path.GetFileName(path);

        public string GetFileNameWithoutExtension(string path) => System.IO.Path.GetFileNameWithoutExtension(path);
    }
}
