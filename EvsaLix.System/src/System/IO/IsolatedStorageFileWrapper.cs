using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text;

namespace System.IO;

/// <summary>
/// A wrapper over isolated storage file operations, to act like <see cref="IFile"/>.
/// </summary>
public sealed class IsolatedStorageFileWrapper : IFile
{
    /// <summary>
    /// All operations resolve paths inside this store, not the machine file system; the wrapper
    /// never disposes the store, so its lifetime stays with the caller.
    /// </summary>
    private readonly IsolatedStorageFile _isolatedStorage;

    /// <summary>
    /// Initializes a new instance of the <see cref="IsolatedStorageFileWrapper"/> class.
    /// </summary>
    /// <param name="isolatedStorage">The isolated storage.</param>
    /// <exception cref="System.ArgumentNullException">isolatedStorage</exception>
    public IsolatedStorageFileWrapper(IsolatedStorageFile isolatedStorage)
    {
        // A null store is rejected here so that every member below can use the field without a
        // check.
        _isolatedStorage = isolatedStorage ?? throw new ArgumentNullException(nameof(isolatedStorage));
    }

    /// <summary>
    /// Appends lines to a file, and then closes the file.
    /// If the specified file does not exist, this method creates the file.
    /// </summary>
    /// <param name="path">The file to append the lines to.        The file is created if it does not already exist.</param>
    /// <param name="contents">The lines to append to the file.</param>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.Text.EncoderFallbackException"></exception>
    /// <exception cref="System.ArgumentException">
    /// The file is in use.
    /// Or:
    /// <paramref name="path">Path</paramref> is a zero-length string, contains only white space, or contains one or more invalid characters.
    /// Or:
    /// <paramref name="path">Path</paramref> refers to a non-file device, such as "con:\", "com1:\", "lpt1:\", etc. in an NTFS environment.
    /// </exception>
    /// <exception cref="System.NotSupportedException">
    /// <paramref name="path">Path</paramref> refers to a non-file device, such as "con:\", "com1:\", "lpt1:\", etc. in a non-NTFS environment.
    /// </exception>
    public void AppendAllLines(string path, IEnumerable<string> contents)
    {
        // Checked before the file is opened so a null sequence does not create or touch the file.
        if (contents == null)
        {
            throw new ArgumentNullException(nameof(contents));
        }

        // FileMode.Append creates the file when missing and positions at the end; the writer uses
        // the StreamWriter default encoding, UTF-8 without a byte order mark.
        using (StreamWriter writer = new StreamWriter(_isolatedStorage.OpenFile(path, FileMode.Append, FileAccess.Write, FileShare.Read)))
        {
            // The sequence is enumerated while the file is open, so a lazy source that throws
            // leaves the lines written so far in the file.
            foreach (var line in contents)
            {
                // WriteLine adds Environment.NewLine after every line, including the last, so
                // appending "a" then "b" gives "a\r\nb\r\n" on Windows.
                writer.WriteLine(line);
            }
        }
    }

    /// <summary>
    /// Appends lines to a file by using a specified encoding, and then closes the file.
    /// If the specified file does not exist, this method creates the file.
    /// </summary>
    /// <param name="path">The file to append the lines to.
    /// The file is created if it does not already exist.</param>
    /// <param name="contents">The lines to append to the file.</param>
    /// <param name="encoding">The character encoding to use.</param>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.Text.EncoderFallbackException"></exception>
    /// <exception cref="System.ArgumentException">
    /// The file is in use.
    /// Or:
    /// <paramref name="path">Path</paramref> is a zero-length string, contains only white space, or contains one or more invalid characters.
    /// Or:
    /// <paramref name="path">Path</paramref> refers to a non-file device, such as "con:\", "com1:\", "lpt1:\", etc. in an NTFS environment.
    /// </exception>
    /// <exception cref="System.NotSupportedException">
    /// <paramref name="path">Path</paramref> refers to a non-file device, such as "con:\", "com1:\", "lpt1:\", etc. in a non-NTFS environment.
    /// </exception>
    public void AppendAllLines(string path, IEnumerable<string> contents, Encoding encoding)
    {
        // Both arguments are validated before opening, so a bad argument never creates an empty
        // file.
        if (contents == null)
        {
            throw new ArgumentNullException(nameof(contents));
        }

        if (encoding == null)
        {
            throw new ArgumentNullException(nameof(encoding));
        }

        // FileShare.Read lets other readers open the file while lines are appended but blocks
        // other writers.
        using (StreamWriter writer = new StreamWriter(_isolatedStorage.OpenFile(path, FileMode.Append, FileAccess.Write, FileShare.Read), encoding))
        {
            foreach (var line in contents)
            {
                writer.WriteLine(line);
            }
        }
    }

    /// <summary>
    /// Appends the specified string to the file, creating the file if it does not already exist.
    /// </summary>
    /// <param name="path">The file to append the specified string to.</param>
    /// <param name="contents">The string to append to the file.</param>
    /// <exception cref="System.Text.EncoderFallbackException"></exception>
    /// <exception cref="System.ArgumentException">
    /// <paramref name="path">Path</paramref> is a zero-length string, contains only white space, or contains one or more invalid characters.
    /// Or:
    /// <paramref name="path">Path</paramref> refers to a non-file device, such as "con:\", "com1:\", "lpt1:\", etc. in an NTFS environment.
    /// </exception>
    /// <exception cref="System.NotSupportedException">
    /// <paramref name="path">Path</paramref> refers to a non-file device, such as "con:\", "com1:\", "lpt1:\", etc. in a non-NTFS environment.
    /// </exception>
    public void AppendAllText(string path, string contents)
    {
        // A null contents writes nothing but still creates the file if it did not exist.
        using (StreamWriter writer = new StreamWriter(_isolatedStorage.OpenFile(path, FileMode.Append, FileAccess.Write, FileShare.Read)))
        {
            writer.Write(contents);
        }
    }

    /// <summary>
    /// Appends the specified string to the file, creating the file if it does not already exist.
    /// </summary>
    /// <param name="path">The file to append the specified string to.
    /// The file is created if it does not already exist.</param>
    /// <param name="contents">The string to append to the file.</param>
    /// <param name="encoding">The character encoding to use.</param>
    /// <exception cref="System.Text.EncoderFallbackException"></exception>
    /// <exception cref="System.ArgumentException">
    /// <paramref name="path">Path</paramref> is a zero-length string, contains only white space, or contains one or more invalid characters.
    /// Or:
    /// <paramref name="path">Path</paramref> refers to a non-file device, such as "con:\", "com1:\", "lpt1:\", etc. in an NTFS environment.
    /// </exception>
    /// <exception cref="System.NotSupportedException">
    /// <paramref name="path">Path</paramref> refers to a non-file device, such as "con:\", "com1:\", "lpt1:\", etc. in a non-NTFS environment.
    /// </exception>
    public void AppendAllText(string path, string contents, Encoding encoding)
    {
        // A null encoding falls back to UTF-8 without a byte order mark that throws on invalid
        // characters, unlike the encoding overload of AppendAllLines, which rejects null.
        using (StreamWriter writer = new StreamWriter(_isolatedStorage.OpenFile(path, FileMode.Append, FileAccess.Write, FileShare.Read), encoding ?? new UTF8Encoding(false, true)))
        {
            writer.Write(contents);
        }
    }

    /// <summary>
    /// Creates a <see cref="StreamWriter"/> that appends UTF-8 encoded text to an existing file,
    /// or to a new file if the specified file does not exist.
    /// </summary>
    /// <param name="path">The file to append the lines to.        The file is created if it does not already exist.</param>
    /// <returns>A stream writer that you can use to write to the file.</returns>
    /// <exception cref="System.NotSupportedException">
    /// <paramref name="path">Path</paramref> refers to a non-file device, such as "con:\", "com1:\", "lpt1:\", etc. in a non-NTFS environment.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// The file is in use.
    /// Or:
    /// <paramref name="path">Path</paramref> is a zero-length string, contains only white space, or contains one or more invalid characters.
    /// Or:
    /// <paramref name="path">Path</paramref> refers to a non-file device, such as "con:\", "com1:\", "lpt1:\", etc. in an NTFS environment.
    /// </exception>
    public StreamWriter AppendText(string path)
    {
        // The caller owns the returned writer and must dispose it to flush and release the file.
        return new StreamWriter(_isolatedStorage.OpenFile(path, FileMode.Append, FileAccess.Write, FileShare.Read));
    }

    /// <summary>
    /// Copies an existing file to a new file. Overwriting a file of the same name is not allowed.
    /// </summary>
    /// <param name="sourceFileName">The file to copy.</param>
    /// <param name="destFileName">The name of the destination file. This cannot be a directory.</param>
    public void Copy(string sourceFileName, string destFileName)
    {
        // Without an overwrite flag an existing destination causes the store to throw.
        _isolatedStorage.CopyFile(sourceFileName, destFileName);
    }

    /// <summary>
    /// Copies an existing file to a new file. Overwriting a file of the same name is allowed.
    /// </summary>
    /// <param name="sourceFileName">The file to copy.</param>
    /// <param name="destFileName">The name of the destination file. This cannot be a directory.</param>
    /// <param name="overwrite">
    /// <c>true</c> if the <b>destFileName</b> file can be overwritten;
    /// otherwise, <c>false</c>.
    /// </param>
    public void Copy(string sourceFileName, string destFileName, bool overwrite)
    {
        _isolatedStorage.CopyFile(sourceFileName, destFileName, overwrite);
    }

    /// <summary>
    /// Creates or overwrites a file in the specified path.
    /// </summary>
    /// <param name="path">The path and name of the file to create.</param>
    /// <returns>A <see cref="FileStream"/> that provides read/write access to the file specified in path.</returns>
    public FileStream Create(string path)
    {
        // The caller owns the returned stream; an existing file is truncated.
        return _isolatedStorage.CreateFile(path);
    }

    /// <summary>
    /// Not Supported.
    /// </summary>
    /// <param name="path">The path and name of the file to create.</param>
    /// <param name="bufferSize">The number of bytes buffered for reads and writes to the file.</param>
    /// <returns>A <see cref="FileStream"/> that provides read/write access to the file specified in path.</returns>
    public FileStream Create(string path, int bufferSize)
    {
        // Isolated storage offers no buffer-size option, so this overload always throws instead of
        // silently ignoring the argument.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Not Supported.
    /// </summary>
    /// <param name="path">The path and name of the file to create.</param>
    /// <param name="bufferSize">The number of bytes buffered for reads and writes to the file.</param>
    /// <param name="options">An object that describes optional <see cref="FileStream"/> parameters to use.</param>
    /// <returns>A <see cref="FileStream"/> that provides read/write access to the file specified in path.</returns>
    public FileStream Create(string path, int bufferSize, FileOptions options)
    {
        // Always throws, for the same reason as the buffer-size overload.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Creates or opens a file for writing UTF-8 encoded text.
    /// </summary>
    /// <param name="path">The file to be opened for writing.</param>
    /// <returns>A <see cref="StreamWriter"/> that writes to the specified file using UTF-8 encoding.</returns>
    public StreamWriter CreateText(string path)
    {
        // Goes through Open, so FileMode.Create truncates an existing file before writing.
        return new StreamWriter(Open(path, FileMode.Create));
    }

    /// <summary>
    /// Not Supported.
    /// </summary>
    /// <param name="path">The path and name of the file to decrypt.</param>
    /// <exception cref="System.NotSupportedException">The file system does not support file encryption.</exception>
    public void Decrypt(string path)
    {
        // Encryption is not available for isolated storage; this member always throws.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Deletes the specified file.
    /// </summary>
    /// <param name="path">The name of the file to be deleted.</param>
    public void Delete(string path)
    {
        // Deleting a file that is open elsewhere makes the store throw.
        _isolatedStorage.DeleteFile(path);
    }

    /// <summary>
    /// Not Supported.
    /// </summary>
    /// <param name="path">The path and name of the file to encrypt.</param>
    /// <exception cref="System.NotSupportedException">The file system does not support file encryption.</exception>
    public void Encrypt(string path)
    {
        // Always throws, matching Decrypt.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Determines whether the specified file exists.
    /// </summary>
    /// <param name="path">The file to check.</param>
    /// <returns>
    /// true if path contains the name of an existing file in the isolated storage; otherwise, false.
    /// </returns>
    public bool Exists(string path)
    {
        // A false result also covers paths that are invalid in the store, not only missing files.
        return _isolatedStorage.FileExists(path);
    }

    /// <summary>
    /// Not Supported.
    /// </summary>
    /// <param name="path">The file or directory for which to obtain attributes.</param>
    /// <returns>A <see cref="System.IO.FileAttributes"/> of the file or directory.</returns>
    /// <exception cref="System.NotSupportedException">This operation is not supported on the current platform.</exception>
    public FileAttributes GetAttributes(string path)
    {
        // Always throws; the store exposes no attributes.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Returns the creation date and time of the specified file or directory.
    /// </summary>
    /// <param name="path">The file or directory for which to obtain creation date and time information.</param>
    /// <returns>A <see cref="System.DateTime"/> structure set to the creation date and
    /// time for the specified file or directory. This value is expressed in local time.
    /// </returns>
    public DateTime GetCreationTime(string path)
    {
        // The store returns a DateTimeOffset; converting it here keeps the IFile contract of
        // returning DateTime.
        var creationTime = _isolatedStorage.GetCreationTime(path);
        // LocalDateTime converts to the machine time zone, so the result shifts with the zone
        // while the Utc variant does not.
        return creationTime.LocalDateTime;
    }

    /// <summary>
    /// Gets the creation date and time, in coordinated universal time (UTC), of the specified file or directory.
    /// </summary>
    /// <param name="path">The file or directory for which to obtain creation date and time information.</param>
    /// <returns>A <see cref="System.DateTime"/> structure set to the creation date and
    /// time for the specified file or directory. This value is expressed in UTC time.
    /// </returns>
    public DateTime GetCreationTimeUtc(string path)
    {
        // Same store call as GetCreationTime; only the conversion differs.
        var creationTime = _isolatedStorage.GetCreationTime(path);
        // UtcDateTime drops the offset, giving a value of kind Utc.
        return creationTime.UtcDateTime;
    }

    /// <summary>
    /// Returns the date and time the specified file or directory was last accessed.
    /// </summary>
    /// <param name="path">The file or directory for which to obtain access date and time information.</param>
    /// <returns>A <see cref="System.DateTime"/> structure set to the date and time
    /// that the specified file or directory was last accessed. This value is expressed
    /// in local time.
    /// </returns>
    public DateTime GetLastAccessTime(string path)
    {
        // Returned in local time, like GetCreationTime.
        var lastAccessTime = _isolatedStorage.GetLastAccessTime(path);
        return lastAccessTime.LocalDateTime;
    }

    /// <summary>
    /// Returns the date and time, in coordinated universal time (UTC), that the specified file or directory was last accessed.
    /// </summary>
    /// <param name="path">The file or directory for which to obtain access date and time information.</param>
    /// <returns>
    /// A <see cref="System.DateTime"/> structure set to the date and time that the
    /// specified file or directory was last accessed. This value is expressed in UTC
    /// time.
    /// </returns>
    public DateTime GetLastAccessTimeUtc(string path)
    {
        // Same source value as GetLastAccessTime, converted to UTC.
        var lastAccessTime = _isolatedStorage.GetLastAccessTime(path);
        return lastAccessTime.UtcDateTime;
    }

    /// <summary>
    /// Returns the date and time the specified file or directory was last written to.
    /// </summary>
    /// <param name="path">The file or directory for which to obtain write date and time information. </param>
    /// <returns>
    /// A <see cref="System.DateTime"/> structure set to the date and time that
    /// the specified file or directory was last written to. This value is expressed
    /// in local time.
    /// </returns>
    public DateTime GetLastWriteTime(string path)
    {
        // Returned in local time, like GetCreationTime.
        var lastWriteTime = _isolatedStorage.GetLastWriteTime(path);
        return lastWriteTime.LocalDateTime;
    }

    /// <summary>
    /// Returns the date and time, in coordinated universal time (UTC), that the specified file or directory was last written to.
    /// </summary>
    /// <param name="path">The file or directory for which to obtain write date and time information.</param>
    /// <returns>
    /// A <see cref="System.DateTime"/> structure set to the date and time that the
    /// specified file or directory was last written to. This value is expressed in
    /// UTC time.
    /// </returns>
    public DateTime GetLastWriteTimeUtc(string path)
    {
        // Same source value as GetLastWriteTime, converted to UTC.
        var lastWriteTime = _isolatedStorage.GetLastWriteTime(path);
        return lastWriteTime.UtcDateTime;
    }

    /// <summary>
    /// Moves a specified file to a new location, providing the option to specify a new file name.
    /// </summary>
    /// <param name="sourceFileName">The name of the file to move.</param>
    /// <param name="destFileName">The new path and name for the file.</param>
    public void Move(string sourceFileName, string destFileName)
    {
        // The store throws when the destination already exists.
        _isolatedStorage.MoveFile(sourceFileName, destFileName);
    }

    /// <summary>
    /// Opens a <see cref="FileStream"/> on the specified path, with read/write access and no sharing.
    /// </summary>
    /// <param name="path">The file to open.</param>
    /// <param name="mode">A <see cref="FileMode"/> value that specifies whether a file is created if one does not exist, and determines whether the contents of an existing file are retained or overwritten.</param>
    /// <returns>A <see cref="FileStream"/> that provides read/write access to the file specified in path.</returns>
    public FileStream Open(string path, FileMode mode)
    {
        // With no access or share arguments the store opens read/write with no sharing, so a
        // second open of the same file fails while this stream is alive.
        return _isolatedStorage.OpenFile(path, mode);
    }

    /// <summary>
    /// Opens a <see cref="FileStream"/> on the specified path, having the specified mode with read, write, or read/write access and no sharing.
    /// </summary>
    /// <param name="path">The file to open.</param>
    /// <param name="mode">A <see cref="FileMode"/> value that specifies whether a file is created if one does not exist, and determines whether the contents of an existing file are retained or overwritten.</param>
    /// <param name="access">A <see cref="FileAccess"/> value that specifies the operations that can be performed on the file.</param>
    /// <returns>A <see cref="FileStream"/> that provides read/write access to the file specified in path.</returns>
    public FileStream Open(string path, FileMode mode, FileAccess access)
    {
        // No share argument is given, so the file is not shared while this stream is open.
        return _isolatedStorage.OpenFile(path, mode, access);
    }

    /// <summary>
    /// Opens a <see cref="FileStream"/> on the specified path, with the specified mode and access with the specified sharing option.
    /// </summary>
    /// <param name="path">The file to open.</param>
    /// <param name="mode">A <see cref="FileMode"/> value that specifies whether a file is created if one does not exist, and determines whether the contents of an existing file are retained or overwritten.</param>
    /// <param name="access">A <see cref="FileAccess"/> value that specifies the operations that can be performed on the file.</param>
    /// <param name="share">A <see cref="FileShare"/> value specifying the type of access other threads have to the file.</param>
    /// <returns>
    /// A <see cref="FileStream"/> on the specified path, having the specified mode with read, write,
    /// or read/write access and the specified sharing option.
    /// </returns>
    public FileStream Open(string path, FileMode mode, FileAccess access, FileShare share)
    {
        // The only Open overload that lets the caller choose the sharing mode.
        return _isolatedStorage.OpenFile(path, mode, access, share);
    }

    /// <summary>
    /// Opens an existing <see cref="FileStream"/> for reading.
    /// </summary>
    /// <param name="path">The file to be opened for reading.</param>
    /// <returns>A <see cref="FileStream"/> on the specified path, having read access and no sharing.</returns>
    public FileStream OpenRead(string path)
    {
        // Read access but no sharing, so a concurrent writer, or a reader that requests no
        // sharing, fails until this stream is closed.
        return Open(path, FileMode.Open, FileAccess.Read);
    }

    /// <summary>
    /// Opens an existing UTF-8 encoded text file for reading.
    /// </summary>
    /// <param name="path">The file to be opened for reading.</param>
    /// <returns> A <see cref="StreamReader"/> on the specified path.</returns>
    public StreamReader OpenText(string path)
    {
        // The reader detects a byte order mark and otherwise reads as UTF-8; disposing it also
        // closes the stream.
        return new StreamReader(Open(path, FileMode.Open, FileAccess.Read));
    }

    /// <summary>
    /// Opens an existing file for writing.
    /// </summary>
    /// <param name="path">The file to be opened for writing.</param>
    /// <returns>An unshared FileStream object on the specified path with <c>Write</c> access.</returns>
    public FileStream OpenWrite(string path)
    {
        // FileMode.Open means a missing file throws; existing content is overwritten from the
        // start but not truncated.
        return Open(path, FileMode.Open, FileAccess.Write);
    }

    /// <summary>
    /// Opens a <see cref="FileStream"/> on the specified path and read the binary contents of the file.
    /// </summary>
    /// <param name="path">The file to be opened for reading.</param>
    /// <returns>A byte array of the contents of the file.</returns>
    public byte[] ReadAllBytes(string path)
    {
        // FileShare.Read allows other readers during the read.
        using (FileStream fileStream = Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            using (BinaryReader binaryReader = new BinaryReader(fileStream))
            {
                // The buffer is sized from the length when the file is opened; a file larger than
                // int.MaxValue bytes fails here.
                var result = new byte[fileStream.Length];
                // checked makes a length above int.MaxValue throw OverflowException instead of
                // wrapping to a negative count.
                binaryReader.Read(result, 0, checked((int)fileStream.Length));
                return result;
            }
        }
    }

    /// <summary>
    /// Opens a text file, reads all lines of the file, and then closes the file.
    /// </summary>
    /// <param name="path">The file to open for reading.</param>
    /// <returns>A string array containing all lines of the file.</returns>
    public string[] ReadAllLines(string path)
    {
        // ReadLines already returns a fully read list, so this only copies it into an array.
        return ReadLines(path).ToArray();
    }

    /// <summary>
    /// Opens a text file a text file, reads all lines of the file with the specified encoding, and then closes the file.
    /// </summary>
    /// <param name="path">The file to open for reading.</param>
    /// <param name="encoding">The encoding applied to the contents of the file.</param>
    /// <returns>A string array containing all lines of the file.</returns>
    public string[] ReadAllLines(string path, Encoding encoding)
    {
        // Same as the overload above, with the given encoding.
        return ReadLines(path, encoding).ToArray();
    }

    /// <summary>
    /// Opens a <see cref="StreamReader"/> on the specified path and read the contents of the file.
    /// </summary>
    /// <param name="path">The file to open for reading.</param>
    /// <returns>A string containing all lines of the file.</returns>
    public string ReadAllText(string path)
    {
        // The StreamReader default detects a byte order mark and otherwise reads UTF-8.
        using (FileStream fileStream = Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            using (StreamReader reader = new StreamReader(fileStream))
            {
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// Opens a <see cref="StreamReader"/> on the specified path and read the contents of the file.
    /// </summary>
    /// <param name="path">The file to open for reading.</param>
    /// <param name="encoding">The encoding applied to the contents of the file.</param>
    /// <returns>A string containing all lines of the file.</returns>
    public string ReadAllText(string path, Encoding encoding)
    {
        // A null encoding makes the StreamReader constructor throw after the file has already been
        // opened; the using block still closes it.
        using (FileStream fileStream = Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            using (StreamReader reader = new StreamReader(fileStream, encoding))
            {
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// Reads the lines of a file.
    /// </summary>
    /// <param name="path">The file to read.</param>
    /// <exception cref="System.IO.FileNotFoundException">The file specified in path was not found.</exception>
    /// <exception cref="System.ArgumentException">
    /// The path parameter is null.
    /// - or -
    /// The file is already open.
    /// - or -
    /// path is a zero-length string, contains only white space, or contains one or more invalid characters as defined by InvalidPathChars.
    /// - or -
    /// path refers to a non-file device, such as "con:", "com1:", "lpt1:", etc. in an NTFS environment.
    /// </exception>
    /// <exception cref="System.NotSupportedException">path refers to a non-file device, such as "con:", "com1:", "lpt1:", etc. in a non-NTFS environment.</exception>
    /// <returns>The lines of the file.</returns>
    public IEnumerable<string> ReadLines(string path)
    {
        // Unlike File.ReadLines this reads the whole file eagerly and closes it before returning,
        // so enumerating the result never touches the file.
        using (FileStream fileStream = Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            using (StreamReader reader = new StreamReader(fileStream))
            {
                List<string> lines = new List<string>();

                // Stopping at EndOfStream means an empty file gives an empty list and a trailing
                // newline adds no empty last line: "a\nb\n" gives ["a", "b"].
                while (!reader.EndOfStream)
                {
                    lines.Add(reader.ReadLine());
                }

                // Cast to IEnumerable so the caller sees the sequence, not the mutable list.
                IEnumerable<string> result = lines;
                return result;
            }
        }
    }

    /// <summary>
    /// Reads the lines of a file that has a specified file.
    /// </summary>
    /// <param name="path">The file to read.</param>
    /// <param name="encoding">The encoding that is applied to the contents of the file.</param>
    /// <exception cref="System.IO.FileNotFoundException">The file specified in path was not found.</exception>
    /// <exception cref="System.ArgumentException">
    /// The path parameter is null.
    /// - or -
    /// The file is already open.
    /// - or -
    /// path is a zero-length string, contains only white space, or contains one or more invalid characters as defined by InvalidPathChars.
    /// - or -
    /// path refers to a non-file device, such as "con:", "com1:", "lpt1:", etc. in an NTFS environment.
    /// </exception>
    /// <exception cref="System.NotSupportedException">path refers to a non-file device, such as "con:", "com1:", "lpt1:", etc. in a non-NTFS environment.</exception>
    /// <returns>
    /// The lines of the file.
    /// </returns>
    public IEnumerable<string> ReadLines(string path, Encoding encoding)
    {
        // Eagerly reads the whole file, like the overload without an encoding.
        using (FileStream fileStream = Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            using (StreamReader reader = new StreamReader(fileStream, encoding))
            {
                List<string> lines = new List<string>();

                // Same end-of-stream rule as the overload above: a trailing newline yields no
                // empty line.
                while (!reader.EndOfStream)
                {
                    lines.Add(reader.ReadLine());
                }

                IEnumerable<string> result = lines;
                return result;
            }
        }
    }

    /// <summary>
    /// Replaces the contents of a specified file with the contents of another file,
    /// deleting the original file, and creating a backup of the replaced file.
    /// </summary>
    /// <param name="sourceFileName">The name of a file that replaces the file specified by <i>destinationFileName</i> file.</param>
    /// <param name="destinationFileName">The name of the file being replaced.</param>
    /// <param name="destinationBackupFileName">The name of the backup file.</param>
    /// <exception cref="System.NotSupportedException">This operation is not supported on the current platform.</exception>
    public void Replace(string sourceFileName, string destinationFileName, string destinationBackupFileName)
    {
        // Always throws; the store has no atomic replace.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Replaces the contents of a specified file with the contents of another file, deleting the original file, and creating a backup of the replaced file, and optionally ignores merge errors.
    /// </summary>
    /// <param name="sourceFileName">The name of a file that replaces the file specified by <i>destinationFileName</i> file.</param>
    /// <param name="destinationFileName">The name of the file being replaced.</param>
    /// <param name="destinationBackupFileName">The name of the backup file.</param>
    /// <param name="ignoreMetadataErrors">
    /// <c>true</c> to ignore merge errors (such as attributes and ACLs) from the replaced file to the replacement file; otherwise, <c>false</c>.
    /// </param>
    /// <exception cref="System.NotSupportedException">This operation is not supported on the current platform.</exception>
    public void Replace(string sourceFileName, string destinationFileName, string destinationBackupFileName, bool ignoreMetadataErrors)
    {
        // Always throws, like the three-argument overload.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Not Supported.
    /// </summary>
    /// <param name="path">The file for which to set attributes.</param>
    /// <param name="fileAttributes">A bitwise combination of the enumeration values.</param>
    /// <exception cref="System.NotSupportedException">This operation is not supported on the current platform.</exception>
    public void SetAttributes(string path, FileAttributes fileAttributes)
    {
        // Always throws; attributes cannot be set in the store.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Not Supported.
    /// </summary>
    /// <param name="path">The file for which to set the creation date and time information.</param>
    /// <param name="creationTime">The date and time the file was created.</param>
    /// <exception cref="System.NotSupportedException">This operation is not supported on the current platform.</exception>
    public void SetCreationTime(string path, DateTime creationTime)
    {
        // Always throws; the store times are read-only.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Not Supported.
    /// </summary>
    /// <param name="path">The file for which to set the access date and time information.</param>
    /// <param name="lastAccessTime">An object that contains the value to set for the access date and time of path.</param>
    /// <exception cref="System.NotSupportedException">This operation is not supported on the current platform.</exception>
    public void SetLastAccessTime(string path, DateTime lastAccessTime)
    {
        // Always throws; the store times are read-only.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Not Supported.
    /// </summary>
    /// <param name="path">The file for which to set the date and time information.</param>
    /// <param name="lastWriteTime">The date and time to set for the last write to the file.</param>
    /// <exception cref="System.NotSupportedException">This operation is not supported on the current platform.</exception>
    public void SetLastWriteTime(string path, DateTime lastWriteTime)
    {
        // Always throws; the store times are read-only.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Creates a new file, writes the specified array of bytes to the file, and then closes the file.
    /// </summary>
    /// <param name="path">The file to write to.</param>
    /// <param name="bytes">The bytes to write to the file.</param>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.ArgumentException"></exception>
    public void WriteAllBytes(string path, byte[] bytes)
    {
        // Both checks run before FileMode.Create, so a bad argument never truncates an existing
        // file.
        if (bytes == null)
        {
            throw new ArgumentNullException(nameof(bytes));
        }

        if (string.IsNullOrWhiteSpace(path))
        {
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(path));
        }

        // FileMode.Create truncates an existing file, so a failure part way through leaves a
        // partial file rather than the old content.
        using (FileStream fileStream = Open(path, FileMode.Create, FileAccess.Write, FileShare.Read))
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(fileStream))
            {
                // Writes the raw bytes with no length prefix; Write(byte[]) only adds a prefix for
                // strings.
                binaryWriter.Write(bytes);
            }
        }
    }

    /// <summary>
    /// Opens a file, writes a collection of strings to the file, and then closes the file.
    /// </summary>
    /// <param name="path">The file to write to.</param>
    /// <param name="contents">An array of the lines to write to the file.</param>
    public void WriteAllLines(string path, string[] contents)
    {
        // Arguments are validated before the file is truncated.
        if (contents == null)
        {
            throw new ArgumentNullException(nameof(contents));
        }

        if (string.IsNullOrWhiteSpace(path))
        {
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(path));
        }

        // FileMode.Create replaces any previous content.
        using (FileStream fileStream = Open(path, FileMode.Create, FileAccess.Write, FileShare.Read))
        {
            using (StreamWriter streamWriter = new StreamWriter(fileStream))
            {
                foreach (var line in contents)
                {
                    streamWriter.WriteLine(line);
                }
            }
        }
    }

    /// <summary>
    /// Creates a new file by using the specified encoding, writes a collection of strings to the file, and then closes the file.
    /// </summary>
    /// <param name="path">The file to write to.</param>
    /// <param name="contents">An array of the lines to write to the file.</param>
    /// <param name="encoding">An Encoding object that represents the character encoding applied to the string.</param>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.ArgumentException"></exception>
    public void WriteAllLines(string path, string[] contents, Encoding encoding)
    {
        // A null encoding is not checked here; the StreamWriter constructor throws after the file
        // has already been truncated to empty.
        if (contents == null)
        {
            throw new ArgumentNullException(nameof(contents));
        }

        if (string.IsNullOrWhiteSpace(path))
        {
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(path));
        }

        // The target file is emptied before encoding is validated.
        using (FileStream fileStream = Open(path, FileMode.Create, FileAccess.Write, FileShare.Read))
        {
            using (StreamWriter streamWriter = new StreamWriter(fileStream, encoding))
            {
                foreach (var line in contents)
                {
                    streamWriter.WriteLine(line);
                }
            }
        }
    }

    /// <summary>
    /// Creates a new file, write the specified lines to the file, and then closes the file.
    /// </summary>
    /// <param name="path">The file to write to.</param>
    /// <param name="contents">The lines to write to the file.</param>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.ArgumentException"></exception>
    public void WriteAllLines(string path, IEnumerable<string> contents)
    {
        // Arguments are validated before the file is truncated.
        if (contents == null)
        {
            throw new ArgumentNullException(nameof(contents));
        }

        if (string.IsNullOrWhiteSpace(path))
        {
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(path));
        }

        using (FileStream fileStream = Open(path, FileMode.Create, FileAccess.Write, FileShare.Read))
        {
            // The default writer encoding is UTF-8 without a byte order mark.
            using (StreamWriter streamWriter = new StreamWriter(fileStream))
            {
                foreach (var line in contents)
                {
                    streamWriter.WriteLine(line);
                }
            }
        }
    }

    /// <summary>
    /// Creates a new file, write the specified lines to the file using the specified encoding, and then closes the file.
    /// </summary>
    /// <param name="path">The file to write to.</param>
    /// <param name="contents">The lines to write to the file.</param>
    /// <param name="encoding">An Encoding object that represents the character encoding applied to the string.</param>
    /// <exception cref="System.ArgumentNullException"></exception>
    /// <exception cref="System.ArgumentException"></exception>
    public void WriteAllLines(string path, IEnumerable<string> contents, Encoding encoding)
    {
        // All three arguments are checked before the file is truncated, unlike the array overload
        // with an encoding.
        if (contents == null)
        {
            throw new ArgumentNullException(nameof(contents));
        }

        if (encoding == null)
        {
            throw new ArgumentNullException(nameof(encoding));
        }

        if (string.IsNullOrWhiteSpace(path))
        {
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(path));
        }

        using (FileStream fileStream = Open(path, FileMode.Create, FileAccess.Write, FileShare.Read))
        {
            using (StreamWriter streamWriter = new StreamWriter(fileStream, encoding))
            {
                foreach (var line in contents)
                {
                    streamWriter.WriteLine(line);
                }
            }
        }
    }

    /// <summary>
    /// Creates a new file, writes the specified string to the file, and then closes the file.
    /// </summary>
    /// <param name="path">The file to write to.</param>
    /// <param name="contents">The string to write to the file.</param>
    public void WriteAllText(string path, string contents)
    {
        // A null contents leaves an empty file, since the file is truncated and Write(null) writes
        // nothing.
        using (FileStream fileStream = Open(path, FileMode.Create, FileAccess.Write, FileShare.Read))
        {
            using (StreamWriter streamWriter = new StreamWriter(fileStream))
            {
                streamWriter.Write(contents);
            }
        }
    }

    /// <summary>
    /// Creates a new file, writes the specified string to the file by using the specified encoding, and then closes the file.
    /// </summary>
    /// <param name="path">The file to write to.</param>
    /// <param name="contents">The string to write to the file.</param>
    /// <param name="encoding">An Encoding object that represents the character encoding applied to the string.</param>
    public void WriteAllText(string path, string contents, Encoding encoding)
    {
        // A null encoding throws only after the file has already been truncated.
        using (FileStream fileStream = Open(path, FileMode.Create, FileAccess.Write, FileShare.Read))
        {
            using (StreamWriter streamWriter = new StreamWriter(fileStream, encoding))
            {
                streamWriter.Write(contents);
            }
        }
    }
}
