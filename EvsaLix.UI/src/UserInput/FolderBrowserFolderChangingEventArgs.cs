using System.ComponentModel;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Event arguments for the FolderBrowserFolderChanging event.
    /// </summary>
    /// <seealso cref="IFolderBrowserDialog.FolderBrowserFolderChanging" />
    public class FolderBrowserFolderChangingEventArgs : CancelEventArgs
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="FolderBrowserFolderChangingEventArgs"/> class.
        /// </summary>
        /// <param name="folder">The folder.</param>
        public FolderBrowserFolderChangingEventArgs(string folder)
        {
            // Setting Cancel on these args is how a handler can refuse the change to this folder.
            Folder = folder;
        }

        /// <summary>
        /// Gets the folder path of the current folder.
        /// </summary>
        /// <value>The folder.</value>
        public string Folder { get; }
    }
}
