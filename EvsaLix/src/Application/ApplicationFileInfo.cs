using System;
using System.Collections.Generic;
using System.Linq;

namespace EvsaLix.Application {
    /// <summary>
    ///     This POCO structure wraps file-related application information.
    /// </summary>
    /// <seealso cref="System.IEquatable{EvsaLix.Application.ApplicationFileInfo}" />
    [Serializable]
    public sealed class ApplicationFileInfo : IEquatable<ApplicationFileInfo> {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ApplicationFileInfo" /> class.
        /// </summary>
        /// <param name="displayName">The display name.</param>
        /// <param name="defaultDirectory">The default directory.</param>
        /// <param name="extensions">The file extensions.</param>
        /// <exception cref="ArgumentNullException">extensions</exception>
        /// <exception cref="ArgumentException">An extension must be provided</exception>
        public ApplicationFileInfo(string displayName, string defaultDirectory, params string[] extensions)
        {
            if (extensions == null)
            {
                throw new ArgumentNullException(nameof(extensions));
            }

            if (extensions.Length == 0)
            {
                throw new ArgumentException("An extension must be provided");
            }

            this.DisplayName = displayName;
            this.DefaultDirectory = defaultDirectory;
            this.Extensions = extensions.Select(e => e.TrimStart('.')).ToList();
            this.PrimaryExtension = this.Extensions.First();
        }

        /// <summary>
        ///     Gets the display name.
        /// </summary>
        /// <value>The display name.</value>
        public string DisplayName { get; }

        /// <summary>
        ///     Gets the default directory.
        /// </summary>
        /// <value>The default directory.</value>
        public string DefaultDirectory { get; }

        /// <summary>
        ///     Gets the primary extension.
        /// </summary>
        /// <value>The primary extension.</value>
        public string PrimaryExtension { get; }

        /// <summary>
        ///     Gets the extensions as a read-only collection.
        /// </summary>
        public IReadOnlyList<string> Extensions { get; }

        public bool Equals(ApplicationFileInfo other)
        {
            return other != null && this.DisplayName == other.DisplayName
                                 && this.DefaultDirectory == other.DefaultDirectory
                                 && this.PrimaryExtension == other.PrimaryExtension
                                 && this.Extensions.SequenceEqual(other.Extensions);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ApplicationFileInfo);
        }

        public override int GetHashCode()
        {
            var hashCode = 1184795163;
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.DisplayName);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.DefaultDirectory);
            hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.PrimaryExtension);

            foreach (var extension in this.Extensions)
            {
                hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(extension);
            }

            return hashCode;
        }
    }
}
