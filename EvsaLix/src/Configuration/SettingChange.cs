using System;

namespace EvsaLix.Configuration {
    /// <summary>
    ///     This class provides a structure and *change* semantics for a setting change.
    /// </summary>
    /// <seealso cref="System.IEquatable{EvsaLix.Configuration.SettingChange}" />
    public class SettingChange : IEquatable<SettingChange> {
        /// <summary>
        ///     Initializes a new instance of the <see cref="SettingChange" /> class.
        /// </summary>
        /// <param name="path">The path to the container of the setting that changed.</param>
        /// <param name="key">The key of the setting that changed.</param>
        /// <exception cref="System.ArgumentNullException">path</exception>
        public SettingChange(SettingPath path, string key)
        {
            // A path is required, but the key may be null.
            this.Path = path ?? throw new ArgumentNullException(nameof(path));
            this.Key = key;
        }

        /// <summary>
        ///     Gets the path.
        /// </summary>
        /// <value>The path.</value>
        public SettingPath Path { get; }

        /// <summary>
        ///     Gets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; }

        public bool Equals(SettingChange other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Paths compare by their lower-cased absolute path and keys ignore case, so "Gain" and
            // "gain" under /Settings are the same change.
            return Equals(this.Path, other.Path)
                   && string.Equals(this.Key, other.Key, StringComparison.OrdinalIgnoreCase);
        }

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

            // The runtime types must match exactly, so a subclass instance never equals a base
            // instance here.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((SettingChange)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The key hash must ignore case to stay consistent with Equals. unchecked lets the
                // multiplication wrap instead of throwing.
                return ((this.Path != null ? this.Path.GetHashCode() : 0) * 397)
                       ^ (this.Key != null ? this.Key.GetCaseInsensitiveHashCode() : 0);
            }
        }

        public static bool operator ==(SettingChange left, SettingChange right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(SettingChange left, SettingChange right)
        {
            return !Equals(left, right);
        }
    }
}
