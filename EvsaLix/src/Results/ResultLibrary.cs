using System;
using System.Collections.Generic;
using System.IO;

namespace EvsaLix.Results
{
    /// <summary>
    /// A details object that represents a loaded result library.
    /// </summary>
    public sealed class ResultLibrary : IEquatable<ResultLibrary>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResultLibrary"/> class.
        /// </summary>
        /// <param name="filePath">The path to the results library assembly</param>
        public ResultLibrary(FilePath filePath)
        {
            // Name is derived once here; equality and hashing use only Name, so two paths that
            // reduce to the same name count as the same library.
            Path = filePath;
            // Example: "ResultsLib.Beam.dll" gives "Beam": the prefix is removed regardless of
            // case, then leading or trailing dots are trimmed.
            Name = filePath.FileNameWithoutExtension.CaseInsensitiveReplace("ResultsLib.", string.Empty).Trim('.');
        }

        /// <summary>
        /// The path to the results library assembly.
        /// </summary>
        public FilePath Path { get; }

        /// <summary>
        /// The name of the results library.
        /// </summary>
        public string Name { get; }

        /// <inheritdoc />
        public override bool Equals(object obj) => Equals(obj as ResultLibrary);

        /// <inheritdoc />
        public bool Equals(ResultLibrary other)
            => other != null && string.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);

        /// <inheritdoc />
        public override int GetHashCode() => Name == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(Name);

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==(ResultLibrary left, ResultLibrary right)
            => EqualityComparer<ResultLibrary>.Default.Equals(left, right);

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=(ResultLibrary left, ResultLibrary right) => !(left == right);
    }
}
