namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Gives the main and contextual dialog hosts and new file or folder pickers.
    /// </summary>
    public interface IUserInputProvider
    {
        IDialogHost MainDialogHost { get; }

        /// <summary>
        /// Gets the user input dialog host for the current Module's view
        /// </summary>
        IDialogHost ContextualDialogHost { get; }

        IOpenFileBrowser NewOpenFileBrowser();

        IFolderBrowser NewFolderBrowser();

        ISaveFileBrowser NewSaveFileBrowser();
    }
}
