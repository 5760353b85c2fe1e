using System;
using System.Collections.Generic;
using System.Linq;

namespace EvsaLix.Configuration {
    /// <summary>
    ///     This class provides a path to a setting (node). An empty path is the root of an associated hierarchical
    ///     structure.
    /// </summary>
    /// <seealso cref="IEquatable{EvsaLix.Configuration.SettingPath}" />
    public class SettingPath : IEquatable<SettingPath> {
        /// <summary>
        ///     The path separator character.
        /// </summary>
        private const string PATH_SEPARATOR = "/";

        /// <summary>
        ///     The path.
        /// </summary>
        private string _path;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SettingPath" /> class.
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        /// <exception cref="ArgumentNullException">nodes</exception>
        public SettingPath(params string[] nodes)
        {
            // A call with no arguments gives an empty array, which is the root path.
            this.Nodes = nodes ?? throw new ArgumentNullException(nameof(nodes));
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="SettingPath" /> class.
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        public SettingPath(IEnumerable<string> nodes)
        {
            // The sequence is copied into a new list, so later changes to the source do not affect
            // this path.
            this.Nodes = new List<string>(nodes);
        }

        /// <summary>
        ///     Gets the nodes.
        /// </summary>
        /// <value>The nodes.</value>
        public IReadOnlyList<string> Nodes { get; }

        /// <summary>
        ///     Gets the absolute path.
        /// </summary>
        /// <value>The absolute path.</value>
        public string AbsolutePath {
            get {
                // Built on first read and then cached. For example, nodes "Settings","Gain" give
                // "/settings/gain", and no nodes give "/". A null node throws here.
                if (this._path == null)
                {
                    this._path =
                        this.Nodes.Count > 0
                            ? $"{PATH_SEPARATOR}{string.Join(PATH_SEPARATOR, this.Nodes.Select(n => n.ToLowerInvariant()))}"
                            : PATH_SEPARATOR;
                }

                return this._path;
            }
        }

        /// <summary>
        ///     Gets the root.
        /// </summary>
        /// <value>The root.</value>
        public static SettingPath Root => new SettingPath();

        /// <inheritdoc />
        public bool Equals(SettingPath other)
        {
            if (other == null)
            {
                return false;
            }

            // Comparison is by lower-cased absolute path, so ["Settings"] equals ["settings"], and
            // ["a/b"] equals ["a","b"].
            return ReferenceEquals(this, other) || Equals(this.AbsolutePath, other.AbsolutePath);
        }

        /// <summary>
        ///     Combines the specified nodes with the current sub-group to form a new sub-group.
        /// </summary>
        /// <param name="nodes">The nodes.</param>
        /// <returns>A new <see cref="SettingPath" /> instance that combines the two.</returns>
        public SettingPath Combine(params string[] nodes)
        {
            // Returns a new path and leaves this instance unchanged.
            return new SettingPath(this.Nodes.Concat(nodes));
        }

        /// <summary>
        ///     Combines the specified sub-group with the current path to form a new path.
        /// </summary>
        /// <param name="path">The sub-group.</param>
        /// <returns>A new <see cref="SettingPath" /> instance that combines the two.</returns>
        public SettingPath Combine(SettingPath path)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            return new SettingPath(this.Nodes.Concat(path.Nodes));
        }

        /// <summary>
        ///     Creates a SettingPath from the specified nodes.
        /// </summary>
        /// <param name="nodes">The node.</param>
        /// <returns>A new <see cref="SettingPath" /> instance from the node.</returns>
        public static SettingPath Create(params string[] nodes)
        {
            return new SettingPath(nodes);
        }

        /// <summary>
        ///     Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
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

            return this.Equals((SettingPath)obj);
        }

        /// <summary>
        ///     Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        ///     A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes the same lower-cased string that Equals compares, so equal paths get equal
            // hashes.
            return this.Nodes != null ? this.AbsolutePath.GetHashCode() : 0;
        }

        public static bool operator ==(SettingPath left, SettingPath right)
        {
            // The static Equals handles nulls, so two null paths compare equal.
            return Equals(left, right);
        }

        public static bool operator !=(SettingPath left, SettingPath right)
        {
            return !Equals(left, right);
        }

        public override string ToString()
        {
            return this.AbsolutePath;
        }
    }
}
