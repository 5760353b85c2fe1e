using System.Collections.Generic;
using System.Linq;

namespace System.IO;

/// <summary>
/// Represents a directory path
/// </summary>
/// <seealso>
///     <cref ref="https://github.com/cake-build/cake/blob/develop/src/Cake.Core/IO/DirectoryPath.cs" />
/// </seealso>
public sealed class DirectoryPath : IEquatable<DirectoryPath>
{
    /// <summary>
    /// The Lazy fields defer file-system and URI work until a property is first read. Each is
    /// computed from the raw constructor argument, not from FullPath.
    /// </summary>
    private readonly Lazy<string> _directoryName;

    private readonly Lazy<DirectoryPath?> _parent;

    private readonly Lazy<IReadOnlyList<string>> _segments;

    private readonly Lazy<Uri> _uri;

    /// <summary>
    /// Represents a directory path
    /// </summary>
    /// <param name="directoryPath">A path to a directory</param>
    public DirectoryPath(string directoryPath)
    {
        // Empty or whitespace paths are rejected, so FullPath always has content. A null passed
        // through FromString ends up here as well.
        if (string.IsNullOrWhiteSpace(directoryPath))
            throw new ArgumentException(@"Value cannot be null or whitespace.", nameof(directoryPath));

        FullPath = PathHelper.NormalizePathSeparators(directoryPath);
        _parent = new Lazy<DirectoryPath?>(() =>
                                          {
                                              // The parent is null only at a root. Building it
                                              // creates a new DirectoryPath, so walking up the
                                              // tree allocates one instance per level.
                                              var parent = System.IO.Path.GetDirectoryName(directoryPath);
                                              if (!string.IsNullOrEmpty(parent))
                                                  return new DirectoryPath(parent);
                                              return null;
                                          });
        _directoryName = new Lazy<string>(() =>
                                          {
                                              var info = new DirectoryInfo(directoryPath);
                                              return info.Name;
                                          });
        // RelativeOrAbsolute lets a plain relative folder parse without throwing. IsRelative and
        // IsAbsolute depend only on this parse.
        _uri = new Lazy<Uri>(() => new Uri(directoryPath, UriKind.RelativeOrAbsolute));
        _segments = new Lazy<IReadOnlyList<string>>(() => PathHelper.Segmentize(directoryPath));
    }

    /// <summary>
    /// Checks if the directory exists.
    /// </summary>
    public bool Exists => Directory.Exists(FullPath);

    /// <summary>
    /// Gets the name of the directory.
    /// </summary>
    public string DirectoryName => _directoryName.Value;

    /// <summary>
    /// Gets the directory full path
    /// </summary>
    public string FullPath { get; }

    /// <summary>
    /// Gets the parent directory to the directory path.
    /// </summary>
    public DirectoryPath? Parent => _parent.Value;

    /// <summary>
    /// Gets a value indicating whether is a relative path.
    /// </summary>
    public bool IsRelative => !_uri.Value.IsAbsoluteUri;

    /// <summary>
    /// Gets a value indicating whether is an absolute path.
    /// </summary>
    public bool IsAbsolute => _uri.Value.IsAbsoluteUri;

    /// <summary>
    /// Gets the directory segments.
    /// </summary>
    public IReadOnlyList<string> Segments => _segments.Value;

    /// <summary>
    /// Determines whether the specified <see cref="DirectoryPath" />, is equal to this instance.
    /// </summary>
    /// <param name="other">The <see cref="DirectoryPath" /> to compare with the current instance.</param>
    /// <returns><c>true</c> if the specified <see cref="DirectoryPath" /> is equal to this instance;otherwise, <c>false</c>.</returns>
    public bool Equals(DirectoryPath? other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Equality compares path segments, not raw strings, so paths that differ only in
        // separators can compare equal. What the comparison does with case rests on PathHelper.
        return PathHelper.SegmentsAreEqual(Segments, other.Segments);
    }

    /// <summary>
    /// Deletes the directory;
    /// </summary>
    public void Delete()
    {
        // A missing directory is a no-op, but a failure during the recursive delete still throws.
        if (!Exists) return;
        Directory.Delete(FullPath, true);
    }

    /// <summary>
    /// Determines whether the specified <see cref="DirectoryPath" /> or <see cref="System.String" />, is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="DirectoryPath" /> or <see cref="System.String" /> to compare with the current instance.</param>
    /// <returns><c>true</c> if the specified <see cref="DirectoryPath" /> is equal to this instance;otherwise, <c>false</c>.</returns>
    public override bool Equals(object? obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;

        // A string compares as the path it converts to. A whitespace string makes the conversion
        // throw instead of returning false.
        if (obj is string s) return Equals((DirectoryPath)s);

        return obj is DirectoryPath other && Equals(other);
    }

    /// <summary>
    /// Gets the subdirectories to the directory, including all sub directories.
    /// </summary>
    /// <returns>The directories contained in the specified path.</returns>
    public IEnumerable<DirectoryPath> GetDirectories()
    {
        // These methods return only the immediate children, despite the summary. A missing
        // directory yields an empty list rather than an exception.
        if (Exists)
            return Directory.GetDirectories(FullPath).Select(d => new DirectoryPath(d));

        System.Collections.Generic.IEnumerable<DirectoryPath> result = new List<DirectoryPath>();
        return result;
    }

    /// <summary>
    /// Gets the subdirectories to the directory, including all sub directories.
    /// </summary>
    /// <param name="searchPattern">The pattern to filter out directories.</param>
    /// <returns>The directories contained in the specified path.</returns>
    public IEnumerable<DirectoryPath> GetDirectories(string searchPattern)
    {
        if (Exists)
            return Directory.GetDirectories(FullPath, searchPattern).Select(d => new DirectoryPath(d));

        System.Collections.Generic.IEnumerable<DirectoryPath> result = new List<DirectoryPath>();
        return result;
    }

    /// <summary>
    /// Gets the subdirectories to the directory, including all sub directories.
    /// </summary>
    /// <param name="searchPattern">The pattern to filter out directories.</param>
    /// <param name="searchOption">
    /// One of the System.IO.SearchOption values that
    /// specifies whether the search should include all subdirectories.
    /// </param>
    /// <returns>The directories contained in the specified path.</returns>
    public IEnumerable<DirectoryPath> GetDirectories(string? searchPattern, SearchOption searchOption)
    {
        if (Exists)
            return Directory.GetDirectories(FullPath, searchPattern, searchOption).Select(d => new DirectoryPath(d));

        System.Collections.Generic.IEnumerable<DirectoryPath> result = new List<DirectoryPath>();
        return result;
    }

    /// <summary>
    /// Gets the files to contained within the directory path.
    /// </summary>
    /// <returns>The files contained in the specified path.</returns>
    public IEnumerable<FilePath> GetFiles()
    {
        if (Exists)
            return Directory.GetFiles(FullPath).Select(f => new FilePath(f));

        System.Collections.Generic.IEnumerable<FilePath> result = new List<FilePath>();
        return result;
    }

    /// <summary>
    /// Gets the files to contained within the directory path.
    /// </summary>
    /// <param name="searchPattern">The pattern to filter out files.</param>
    /// <returns>The files contained in the specified path.</returns>
    public IEnumerable<FilePath> GetFiles(string searchPattern)
    {
        if (Exists)
            return Directory.GetFiles(FullPath, searchPattern).Select(f => new FilePath(f));

        System.Collections.Generic.IEnumerable<FilePath> result = new List<FilePath>();
        return result;
    }

    /// <summary>
    /// Gets the files to contained within the directory path.
    /// </summary>
    /// <param name="searchPattern">The pattern to filter out files.</param>
    /// <param name="searchOption">
    /// One of the System.IO.SearchOption values that
    /// specifies whether the search should include all subdirectories.
    /// </param>
    /// <returns>The files contained in the specified path.</returns>
    public IEnumerable<FilePath> GetFiles(string searchPattern, SearchOption searchOption)
    {
        if (Exists)
            return Directory.GetFiles(FullPath, searchPattern, searchOption).Select(f => new FilePath(f));

        System.Collections.Generic.IEnumerable<FilePath> result = new List<FilePath>();
        return result;
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode()
    {
        // Equal segments mean the same path text up to case, so the case-insensitive hash of
        // FullPath is equal for equal paths.
        return FullPath?.GetCaseInsensitiveHashCode() ?? 0;
    }

    /// <summary>
    /// Checks to see if the directory is empty
    /// </summary>
    /// <returns>
    /// True if the directory is empty any any files or subdirectories
    /// </returns>
    public bool IsEmpty()
    {
        if (!Exists) return true;
        // A missing directory counts as empty. Hidden files and folders count as content.
        return !Directory.GetFiles(FullPath).Any() && !Directory.GetDirectories(FullPath).Any();
    }

    /// <summary>
    /// Compares two <see cref="DirectoryPath" /> instances to see if they are equal.
    /// </summary>
    /// <param name="left">The left <see cref="DirectoryPath" />.</param>
    /// <param name="right">The right <see cref="DirectoryPath" />.</param>
    /// <returns><c>true</c> if the paths are equals; <c>false</c> otherwise.</returns>
    public static bool operator ==(DirectoryPath? left, DirectoryPath? right)
    {
        // The static object.Equals handles nulls on both sides and then calls the override above.
        return Equals(left, right);
    }

    /// <summary>
    /// Converts a <see cref="string" /> to a <see cref="DirectoryPath" />.
    /// </summary>
    /// <param name="directoryPath">The string to convert.</param>
    /// <returns>A <see cref="DirectoryPath" /> representing the specified string.</returns>
    public static implicit operator DirectoryPath?(string? directoryPath)
    {
        return FromString(directoryPath);
    }

    /// <summary>
    /// Converts a <see cref="string" /> to a <see cref="DirectoryPath" />.
    /// </summary>
    /// <param name="directoryPath">The string to convert.</param>
    /// <returns>A <see cref="DirectoryPath" /> representing the specified string.</returns>
    public static DirectoryPath? FromString(string? directoryPath)
    {
        // A null or whitespace input throws ArgumentException rather than returning null, despite
        // the nullable return type.
        return new DirectoryPath(directoryPath!);
    }

    /// <summary>
    /// Converts a <see cref="DirectoryPath" /> to a <see cref="string" />.
    /// </summary>
    /// <param name="directoryPath">The directory path to convert.</param>
    /// <returns>A <see cref="string" /> representing the specified directory path.</returns>
    public static implicit operator string?(DirectoryPath? directoryPath)
    {
        return directoryPath?.ToString();
    }

    /// <summary>
    /// Compares two <see cref="DirectoryPath" /> instances to see if they are equal.
    /// </summary>
    /// <param name="left">The first <see cref="DirectoryPath" />.</param>
    /// <param name="right">The second <see cref="DirectoryPath" />.</param>
    /// <returns><c>true</c> if the paths are not equal; <c>false</c> otherwise.</returns>
    public static bool operator !=(DirectoryPath? left, DirectoryPath? right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Concatenates two <see cref="DirectoryPath" /> instances together.
    /// </summary>
    /// <param name="left">The left <see cref="DirectoryPath" />.</param>
    /// <param name="right">The right <see cref="DirectoryPath" />.</param>
    /// <returns>The resulting <see cref="DirectoryPath" />.</returns>
    public static DirectoryPath? operator +(DirectoryPath left, DirectoryPath? right)
    {
        return Add(left, right);
    }

    /// <summary>
    /// Concatenates a <see cref="DirectoryPath" /> to a <see cref="FilePath" />.
    /// </summary>
    /// <param name="directory">The directory path.</param>
    /// <param name="file">The file path.</param>
    /// <returns>A <see cref="FilePath" /> representing the concatenated path.</returns>
    public static FilePath? operator +(DirectoryPath directory, FilePath file)
    {
        return directory.CombineWithFilePath(file);
    }

    /// <summary>
    /// Prunes this directory path by recursively removing all empty sub directories.
    /// </summary>
    public void Prune()
    {
        // The walk is post-order. Children are pruned first, so a folder that becomes empty only
        // after its subfolders are removed is deleted too. This folder itself is never deleted.
        GetDirectories().ForEach(d =>
                                 {
                                      d.Prune();
                                      if (d.IsEmpty()) d.Delete();
                                 });
    }

    /// <summary>
    /// Returns a <see cref="string" /> that represents the current <see cref="DirectoryPath" />.
    /// </summary>
    /// <returns>A <see cref="string" /> that represents the current <see cref="DirectoryPath" />.</returns>
    public override string ToString()
    {
        return FullPath;
    }

    /// <summary>
    /// Ensures the existence of the directory path.
    /// </summary>
    public void Touch()
    {
        if (Exists)
            return;
        // The ancestors are created first, top-down. Directory.CreateDirectory would create them
        // anyway.
        Parent?.Touch();
        Directory.CreateDirectory(FullPath);
    }

    /// <summary>
    /// Concatenates two <see cref="DirectoryPath" /> instances together.
    /// </summary>
    /// <param name="left">The left <see cref="DirectoryPath" />.</param>
    /// <param name="right">The right <see cref="DirectoryPath" />.</param>
    /// <returns>The resulting <see cref="DirectoryPath" />.</returns>
    public static DirectoryPath Add(DirectoryPath left, DirectoryPath? right)
    {
        return left.CombineWith(right);
    }
}
