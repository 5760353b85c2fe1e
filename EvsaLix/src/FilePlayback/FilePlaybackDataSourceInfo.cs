namespace EvsaLix.FilePlayback
{
    using System;
    using EvsaLix.Configuration;
    using EvsaLix.DataSource;
    using EvsaLix.Profiling;
    using MessagePack;
    using MessagePack.Formatters;

    /// <summary>
    /// Represents information about a specific data source for playback.
    /// </summary>
    [PersistenceSurrogate(typeof(FilePlaybackDataSourceInfoPersistenceSurrogate))]
    [MessagePackFormatter(typeof(FilePlaybackDataSourceInfoMessagePackFormatter))]
    public class FilePlaybackDataSourceInfo : DataSourceInfo, IEquatable<FilePlaybackDataSourceInfo>
    {
        /// <summary>
        /// Every playback source shares the same fixed name and serial number, so only FilePath
        /// tells two instances apart in Equals and GetHashCode. A null path is accepted, and both
        /// the persistence surrogate and the formatter create one.
        /// </summary>
        public FilePlaybackDataSourceInfo(FilePath filePath)
            : base("FilePlayback", SerialNumber.FromString("FilePlayback"))
        {
            this.FilePath = filePath;
        }

        public FilePath FilePath { get; }

        /// <inheritdoc/>
        public bool Equals(FilePlaybackDataSourceInfo other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return base.Equals(other) &&
                   Equals(this.FilePath, other.FilePath);
        }

        /// <summary>
        /// Creates the display name for the data source for the user.
        /// </summary>
        /// <returns>A string containing the display name.</returns>
        protected override string CreateDisplayName()
        {
            // A null path yields an empty display name instead of throwing.
            return this.FilePath?.FileName ?? "";
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns>true if the values are equivalent, otherwise false.</returns>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type match is required, so a derived type never equals this one and
            // equality stays symmetric.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((FilePlaybackDataSourceInfo)obj);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Must combine the same parts that Equals compares. HashCode is seeded per process, so
            // these values must not be persisted.
            return HashCode.Combine(base.GetHashCode(), this.FilePath);
        }

        public static bool operator ==(FilePlaybackDataSourceInfo left, FilePlaybackDataSourceInfo right)
        {
            // The static object.Equals handles nulls first, then dispatches to the Equals(object)
            // override.
            return Equals(left, right);
        }

        public static bool operator !=(FilePlaybackDataSourceInfo left, FilePlaybackDataSourceInfo right)
        {
            return !Equals(left, right);
        }
    }
}
