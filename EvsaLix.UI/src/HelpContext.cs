namespace EvsaLix.UI
{
    using System;

    /// <summary>
    /// Defines the Help Context.
    /// </summary>
    public class HelpContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HelpContext"/> class.
        /// </summary>
        /// <param name="bookmark">The bookmark.</param>
        /// <exception cref="System.ArgumentNullException">bookmark.</exception>
        public HelpContext(string bookmark)
        {
            // Empty and whitespace-only bookmarks are rejected along with null, all with
            // ArgumentNullException.
            if (string.IsNullOrWhiteSpace(bookmark))
            {
                throw new ArgumentNullException(nameof(bookmark));
            }

            this.Bookmark = bookmark;
        }

        /// <summary>
        /// Gets the bookmark.
        /// </summary>
        public string Bookmark { get; }
    }
}
