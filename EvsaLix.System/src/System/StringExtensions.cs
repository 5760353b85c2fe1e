namespace System
{
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Extension methods for working with strings.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Gets a value indicating whether the source string contains a string value through
        /// case insensitive comparison.
        /// </summary>
        /// <param name="source">The source to examine.</param>
        /// <param name="value">The value to check.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool CaseInsensitiveContains(this string source, string value)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            // An empty value is found at index 0, so it always counts as contained.
            return source.IndexOf(value, StringComparison.OrdinalIgnoreCase) > -1;
        }

        /// <summary>
        /// Gets a value indicating whether the source string contains a character value through
        /// case insensitive comparison.
        /// </summary>
        /// <param name="source">The source to examine.</param>
        /// <param name="value">The value to check.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool CaseInsensitiveContains(this string source, char value)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            // The char is turned into a string because .NET Framework has no IndexOf(char,
            // StringComparison) overload.
            return source.IndexOf(value.ToString(), StringComparison.OrdinalIgnoreCase) > -1;
        }

        /// <summary>
        /// Gets a value indicating whether the end of the source string case insensitively matches the specified string.
        /// </summary>
        /// <param name="source">The source to examine.</param>
        /// <param name="value">The value to check.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool CaseInsensitiveEndsWith(this string source, string value)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            // An empty value always matches.
            return source.EndsWith(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets a value indicating whether the source string and the specified string are equal through
        /// case insensitive comparison.
        /// </summary>
        /// <param name="source">The source to compare.</param>
        /// <param name="value">The value to compare against.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool CaseInsensitiveEquals(this string source, string value) => String.Equals(source, value, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Gets a value indicating whether the source string contains a string value through
        /// case insensitive comparison and returns the index of the value within the source string if it was found.
        /// </summary>
        /// <param name="source">The source to examine.</param>
        /// <param name="value">The value to check.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int CaseInsensitiveIndexOf(this string source, string value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            // Returns -1 when not found and 0 for an empty value.
            return source.IndexOf(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Replaces all occurrences of a value within the string using a case-insensitive comparison.
        /// </summary>
        /// <param name="value">The string to search.</param>
        /// <param name="oldValue">The value to replace.</param>
        /// <param name="newValue">The replacement value.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string CaseInsensitiveReplace(
            this string value, string oldValue, string newValue)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            // Escape makes oldValue literal, and doubling "$" keeps text like "$1" from being read
            // as a group reference. A null newValue removes the matches. An empty oldValue matches
            // at every position, so replacing "" with "-" in "ab" gives "-a-b-".
            return Regex.Replace(
                value,
                Regex.Escape(oldValue),
                (newValue ?? string.Empty).Replace("$", "$$"),
                RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }

        /// <summary>
        /// Gets a value indicating whether the start of the source string case insensitively matches the specified string.
        /// </summary>
        /// <param name="source">The source to examine.</param>
        /// <param name="value">The value to check.</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool CaseInsensitiveStartsWith(this string source, string value)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));

            // An empty value always matches.
            return source.StartsWith(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets the hash for the provided value.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int GetCaseInsensitiveHashCode(this string value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            // Agrees with CaseInsensitiveEquals: strings equal under OrdinalIgnoreCase give the
            // same hash.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(value);
        }

        /// <summary>
        /// Translates a value into a memory stream with an optional encoding.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="encoding">The encoding.</param>
        public static Stream ToMemoryStream(this string value, Encoding encoding)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            if (encoding == null)
                throw new ArgumentNullException(nameof(encoding));

            // GetBytes writes no preamble, so the stream holds no byte order mark.
            var buffer = encoding.GetBytes(value);

            // The stream wraps the array at position 0 and has a fixed size.
            return new MemoryStream(buffer);
        }
    }
}
