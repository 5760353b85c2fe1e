using System.IO;

namespace System.IO;

/// <summary>
/// Represents a temporary file that automatically deletes itself and its containing
/// directory when disposed.
/// </summary>
public sealed class TempFile : IDisposable
{
    /// <summary>
    /// The folder is made on first use only, so an instance that is never used touches no disk.
    /// </summary>
    private readonly Lazy<string> _directory;
    /// <summary>
    /// Held as given; dots at either end are trimmed in NewFile.
    /// </summary>
    private readonly string _fileExtension;
    /// <summary>
    /// The default file is created only on first read of File.
    /// </summary>
    private readonly Lazy<string> _lazyFile;

    /// <summary>
    /// Initializes a new instance of the <see cref="TempFile"/> class.
    /// </summary>
    /// <param name="directory">The directory.</param>
    /// <param name="fileExtension">The file extension.</param>
    private TempFile(string directory, string fileExtension)
    {
        _fileExtension = fileExtension;
        // If the folder already exists it is deleted with all its content, so the instance always
        // starts empty.
        _directory = new Lazy<string>(() =>
        {
            if (System.IO.Directory.Exists(directory))
            {
                System.IO.Directory.Delete(directory, true);
            }

            System.IO.Directory.CreateDirectory(directory);
            return directory;
        });

        // Made through NewFile, so the default file also gets a random name and the extension.
        _lazyFile = new Lazy<string>(() => NewFile());
    }

    /// <summary>
    /// Gets the temporary directory.
    /// </summary>
    public DirectoryPath Directory => (DirectoryPath)_directory.Value;

    /// <summary>
    /// Gets the temporary file.
    /// </summary>
    public FilePath File => (FilePath)_lazyFile.Value;

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    public void Dispose() => Directory.TryDelete();

    /// <summary>
    /// Creates a temporary file with an optional file extension.
    /// </summary>
    /// <param name="fileExtension">An optional file extension.</param>
    /// <returns>A new instance of the <see cref="TempFile"/> class.</returns>
    public static TempFile Create(string fileExtension = null)
    {
        // A random GUID folder under the system temp path keeps separate instances from colliding.
        return new TempFile(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), fileExtension);
    }

    /// <summary>
    /// Creates a temporary copy of the supplied file.
    /// </summary>
    /// <param name="file">The file.</param>
    /// <returns>A new instance of the <see cref="TempFile"/> class.</returns>
    public static TempFile Copy(FilePath file)
    {
        // Checks run before any temp folder is created, so a missing source leaves nothing on
        // disk.
        if (file == null)
        {
            throw new ArgumentNullException(nameof(file));
        }

        if (!file.Exists)
        {
            throw new FileNotFoundException("The file to copy does not exist", file.FullPath);
        }

        TempFile tempFile = Create(file.Extension);
        // Reading tempFile.File creates the folder and an empty file, which is why an overwrite is
        // needed.
        file.CopyTo(tempFile.File, FileOverwriteChoice.Overwrite);
        return tempFile;
    }

    /// <summary>
    /// Creates a new temporary file in the temporary directory.
    /// </summary>
    /// <param name="name">The optional temporary file name, without extension.</param>
    /// <returns>The new temporary file path.</returns>
    public string NewFile(string name = null)
    {
        // A blank name is replaced by a GUID; a given name is used as is, so the same name twice
        // recreates an empty file.
        name = string.IsNullOrWhiteSpace(name) ? Guid.NewGuid().ToString() : name;
        // Trim drops outer dots, so ".txt" and "txt" both give "name.txt".
        string resultFileName = string.IsNullOrWhiteSpace(_fileExtension) ? name : name + "." + _fileExtension.Trim('.');
        // Reading Directory here creates the folder if it is still missing.
        string fullTempFilePath = Path.Combine((string)Directory, resultFileName);
        // The handle is closed at once so the caller can open the file freely.
        System.IO.File.Create(fullTempFilePath).Dispose();
        return fullTempFilePath;
    }
}
