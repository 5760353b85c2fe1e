using System.Collections.Generic;

namespace System.IO
{
    /// <inheritdoc cref="IEquatable{T}" />
    public sealed class FilePath : IEquatable<FilePath>
    {
        /// <summary>
        /// The File Extension.
        /// </summary>
        private readonly Lazy<string> _extension;

        /// <summary>
        /// The File Name.
        /// </summary>
        private readonly Lazy<string> _fileName;

        /// <summary>
        /// The File Name.
        /// </summary>
        private readonly Lazy<string> _fileNameWithoutExtension;

        /// <summary>
        /// The Parent directory.
        /// </summary>
        private readonly Lazy<DirectoryPath> _parent;

        /// <summary>
        /// The Path Segments.
        /// </summary>
        private readonly Lazy<IReadOnlyList<string>> _segments;

        /// <summary>
        /// The File Uri.
        /// </summary>
        private readonly Lazy<Uri> _uri;

        /// <inheritdoc cref="FilePath" />
        public FilePath(string filePath)
        {
            // Null, empty and whitespace-only input are all rejected here, so every instance has a
            // non-blank FullPath.
            if (string.IsNullOrWhiteSpace(filePath))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(filePath));
            }

            // FullPath holds the separator-normalized form, but the lazy parts below read the raw
            // argument, so Extension, FileName, Directory and Segments come from the string as it
            // was passed in.
            FullPath = PathHelper.NormalizePathSeparators(filePath);

            // The assignments below might seem a bit odd, but it's
            // so we can make the file path as lazy as possible.
            // There's no need to resolve the parent, extension, file name, and segments
            // for a file path, unless someone requests it.

            _parent = new Lazy<DirectoryPath>(() =>
            {
                // Path.GetDirectoryName yields null for a root or an empty result for a bare name
                // such as "a.txt"; both end up as a null Directory.
                var parent = Path.GetDirectoryName(filePath);
                return !string.IsNullOrEmpty(parent) ? new DirectoryPath(parent) : null;
            });
            _extension = new Lazy<string>(() => Path.GetExtension(filePath));
            _fileName = new Lazy<string>(() => Path.GetFileName(filePath));
            _fileNameWithoutExtension = new Lazy<string>(() => Path.GetFileNameWithoutExtension(filePath));
            // RelativeOrAbsolute lets a path with no scheme or drive, such as "docs\a.txt", still
            // produce a Uri, which is then reported as relative.
            _uri = new Lazy<Uri>(() => new Uri(filePath, UriKind.RelativeOrAbsolute));
            // Segments drive Equals, so two instances compare equal whenever their raw inputs
            // split into matching segments, even if the strings differ.
            _segments = new Lazy<IReadOnlyList<string>>(() => PathHelper.Segmentize(filePath));
        }

        /// <summary>
        /// Gets a value indicating whether the file exists.
        /// Will not check if the file exists on an isolated file system.
        /// </summary>
        public bool Exists => File.Exists(FullPath);

        /// <summary>
        /// Gets the file extension.
        /// </summary>
        public string Extension => _extension.Value;

        /// <summary>
        /// Gets the file name.
        /// </summary>
        public string FileName => _fileName.Value;

        /// <summary>
        /// Gets the file name without extension.
        /// </summary>
        public string FileNameWithoutExtension => _fileNameWithoutExtension.Value;

        /// <summary>
        /// Gets the full file path.
        /// </summary>
        public string FullPath { get; }

        /// <summary>
        /// Gets a value indicating whether the URI contained
        /// in this file path is relative.
        /// </summary>
        public bool IsRelative => !_uri.Value.IsAbsoluteUri;

        /// <summary>
        /// Gets a value indicating whether the URI conatained
        /// in this file path is absolute.
        /// </summary>
        public bool IsAbsolute => _uri.Value.IsAbsoluteUri;

        /// <summary>
        /// Gets a value indicating whether the file is marked as read-only.
        /// </summary>
        public bool IsReadOnly => Exists && new FileInfo(FullPath).IsReadOnly;

        /// <summary>
        /// Gets the path segments.
        /// </summary>
        public IReadOnlyList<string> Segments => _segments.Value;

        /// <summary>
        /// Gets the parent directory.
        /// </summary>
        public DirectoryPath Directory => _parent.Value;

        /// <summary>
        /// Compares the current file path to another file path.
        /// </summary>
        /// <param name="other">The other file path.</param>
        /// <returns><c>true</c> if the two file paths are equal.</returns>
        public bool Equals(FilePath other)
        {
            // The == operator goes through Object.Equals, which returns before this point when
            // either side is null, so this check only matters for direct calls.
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                // If we're comparing with ourself,
                // then we are for sure the same.
                return true;
            }

            // We can't just compare the strings since there are
            // multiple ways to represent the same path.
            // Instead, we'll compare segments.
            return PathHelper.SegmentsAreEqual(Segments, other.Segments);
        }

        /// <summary>
        /// Deletes the file
        /// </summary>
        public void Delete()
        {
            // Returning early makes Delete a no-op for a missing file instead of a call to
            // File.Delete with a path that is not there.
            if (!Exists)
            {
                return;
            }

            File.Delete(FullPath);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // A plain string is wrapped in a new FilePath, so a blank string throws
            // ArgumentException here instead of returning false.
            if (obj is string)
            {
                return Equals(new FilePath((string)obj));
            }
            else if (obj is FilePath)
            {
                return Equals((FilePath)obj);
            }

            return false;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Equals compares the segments ignoring case, so equal paths differ at most in case,
            // which this hash ignores.
            return FullPath?.GetCaseInsensitiveHashCode() ?? 0;
        }

        /// <inheritdoc cref="Object.Equals(object,object)" />
        public static bool operator ==(FilePath left, FilePath right)
        {
            // Object.Equals handles the null and same-reference cases, then calls the virtual
            // Equals(object) above.
            return Equals(left, right);
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="System.String" /> to <see cref="FilePath" />.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator FilePath(string filePath)
        {
            return FromString(filePath);
        }

        /// <summary>
        /// Creates a <see cref="FilePath" /> object from the specified <paramref name="filePath" />.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>A <see cref="FilePath" /> instance.</returns>
        public static FilePath FromString(string filePath)
        {
            return new FilePath(filePath);
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="FilePath" /> to <see cref="System.String" />.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator string(FilePath filePath)
        {
            // A null FilePath turns into a null string rather than throwing.
            return filePath?.ToString();
        }

        /// <inheritdoc cref="Object.Equals(object,object)" />
        public static bool operator !=(FilePath left, FilePath right)
        {
            return !Equals(left, right);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return FullPath;
        }

        /// <summary>
        /// Creates the file, and its parent directory if needed, when the file does not exist yet.
        /// </summary>
        public void Touch()
        {
            if (Exists)
            {
                return;
            }

            // Directory is null when the path has no parent part, and the file is then created
            // relative to the current directory.
            if (Directory != null && !Directory.Exists)
            {
                Directory.Touch();
            }

            // File.Create returns an open stream; disposing it at once releases the handle so the
            // new empty file can be opened elsewhere.
            File.Create(FullPath).Dispose();
        }
    }
}
