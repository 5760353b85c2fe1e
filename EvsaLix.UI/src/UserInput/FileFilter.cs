using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using EvsaLix.Extensions;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Defines a file filter build from a collection of 'wildcard' extension matching expressions.
    /// </summary>
    public sealed class FileFilter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileFilter"/> class.
        /// </summary>
        /// <param name="filterName">Name of the filter.</param>
        /// <param name="extensionMatches">The extension matches.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="filterName"/> is <c>null</c>.
        /// <para>-- or --</para>
        /// <paramref name="extensionMatches"/> is <c>null</c>.
        /// </exception>
        public FileFilter(string filterName, params string[] extensionMatches)
        {
            // An empty list is rejected as well as null, so BuildFilterString never produces an
            // empty pattern part.
            if (extensionMatches == null || extensionMatches.Length == 0)
                throw new ArgumentNullException(nameof(extensionMatches));

            FilterName = filterName ?? throw new ArgumentNullException(nameof(filterName));
            // The array is kept by reference, so changes made to it later show up in the filter.
            ExtensionMatches = extensionMatches;
        }

        /// <summary>
        /// Gets the extension list.
        /// </summary>
        /// <value>The extension list.</value>
        public string ExtensionList => string.Join(";", ExtensionMatches);

        /// <summary>
        /// Gets the extension matches.
        /// </summary>
        /// <value>The extension matches.</value>
        public IList<string> ExtensionMatches { get; }

        /// <summary>
        /// Gets the name of the filter.
        /// </summary>
        /// <value>The name of the filter.</value>
        public string FilterName { get; }

        /// <summary>
        /// Builds the filter string.
        /// </summary>
        /// <returns>System.String.</returns>
        public string BuildFilterString()
        {
            var filterBuilder = new StringBuilder();
            filterBuilder.Append(FilterName);
            // Display part, e.g. name "Text" with "*.txt" and "*.log" gives "Text (*.txt, *.log)".
            filterBuilder.AppendFormat(CultureInfo.InvariantCulture, " ({0})", string.Join(", ", ExtensionMatches));
            // Pattern part joined by semicolons, giving "Text (*.txt, *.log)|*.txt;*.log" in the
            // two-part dialog filter format.
            filterBuilder.AppendFormat(CultureInfo.InvariantCulture, "|{0}", string.Join(";", ExtensionMatches));

            return filterBuilder.ToString();
        }

        /// <summary>
        /// Checks to see if the specified extension matches defined the wildcard filter expression.
        /// </summary>
        /// <param name="extension">The file system </param>
        /// <returns>returns <c>true</c> if a match is found, <c>false</c> if match is not detected.</returns>
        public bool Matches(string extension)
        {
            // Wildcards are rebuilt on every call and matching is case insensitive; the first
            // matching pattern ends the search.
            return ExtensionMatches
                .Select(extensionMatch => new Wildcard(extensionMatch, RegexOptions.IgnoreCase))
                .Any(wildcard => wildcard.IsMatch(extension));
        }
    }
}
