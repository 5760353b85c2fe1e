/*
 * Rewrites a path's separators to the current platform's, splits it into segments on that
 * separator, and compares two segment lists segment by segment, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace System.IO
{
    internal static class PathHelper
    {
        /// <summary>
        /// Normalizes the path separators. Replaces '/' and '\' with the directory separator character of the current platform.
        /// </summary>
        /// <param name="path">The path to normalize</param>
        public static string NormalizePathSeparators(string path)
        {
            // Null or empty input returns null, not an empty string.
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            string seperator = Path.DirectorySeparatorChar.ToString(CultureInfo.CurrentCulture);

            // On a backslash platform only forward slashes are replaced; elsewhere both kinds are
            // converted, so "a\b/c" becomes "a/b/c".
            if (seperator == "\\")
            {
                return path.CaseInsensitiveReplace("/", seperator);
            }

            return path.CaseInsensitiveReplace("/", seperator)
                       .CaseInsensitiveReplace(@"\", seperator);
        }

        public static IReadOnlyList<string> Segmentize(string path)
        {
            // Splits only on the platform separator, so the path should be normalized first; a
            // leading separator yields an empty first segment.
            return path.Split(Path.DirectorySeparatorChar);
        }

        public static bool SegmentsAreEqual(IReadOnlyList<string> segmentsA, IReadOnlyList<string> segmentsB)
        {
            // Lists of different lengths are unequal without comparing any segments.
            if (segmentsA.Count != segmentsB.Count)
            {
                return false;
            }

            for (var i = 0; i < segmentsA.Count; i++)
            {
                // The comparison is ordinal and ignores case, so "Dir" matches "dir".
                if (string.Compare(segmentsA[i], segmentsB[i], StringComparison.OrdinalIgnoreCase) != 0)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
