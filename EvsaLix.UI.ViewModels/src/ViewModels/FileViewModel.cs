/*
 * Describes a file path for the UI, splitting it once at construction into directory, name and
 * extension through an IFileSystem. Two instances are equal when their full paths match ignoring
 * case.
 */
using System;
using System.IO;

namespace EvsaLix.UI.ViewModels {
    public class FileViewModel : ViewModelBase {
        public FileViewModel(String filePath)
            : this(filePath, FileSystem.Default) {
        }

        public FileViewModel(String filePath, IFileSystem fileSystem, Boolean noExtension = false)
        {
            if (String.IsNullOrWhiteSpace(filePath))
            {
                // Whitespace-only paths also raise ArgumentNullException, not just null ones.
                throw new ArgumentNullException(nameof(filePath));
            }

            FilePath = filePath;
            Directory = fileSystem.Path.GetDirectoryName(filePath);

            // With noExtension, FileName is the whole last path segment, dots included, and
            // Extension is empty.
            if (noExtension)
            {
                FileName = fileSystem.Path.GetFileName(filePath);
                Extension = String.Empty;
            }
            else
            {
                FileName = fileSystem.Path.GetFileNameWithoutExtension(filePath);
                Extension = fileSystem.Path.GetExtension(filePath);
            }
        }

        public String Directory { get; }
        public String Extension { get; }
        public String FileName { get; }
        public String FilePath { get; }

        public override Boolean Equals(Object obj) {
            if (obj == null) {
                return false;
            }

            if (Object.ReferenceEquals(this, obj)) {
                return true;
            }

            // Exact runtime types must match, so a subclass instance never equals a base
            // FileViewModel with the same path.
            if (obj.GetType() != GetType()) {
                return false;
            }

            return Equals((FileViewModel)obj);
        }

        public override Int32 GetHashCode() {
            return FilePath?.GetCaseInsensitiveHashCode() ?? 0;
        }

        /// <summary>
        /// Reached only after the null and type checks in Equals(Object), so other is a non-null
        /// instance of the same type.
        /// </summary>
        protected Boolean Equals(FileViewModel other) {
            return String.Equals(FilePath, other.FilePath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
