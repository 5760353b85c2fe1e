using System;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Hands out the dialog hosts and file browsers built by the user input factory. The main host
    /// is named after the main window's lightbox host, so its prompts show in the main window; the
    /// contextual host is the one for the given context, or the main host when there is none.
    /// </summary>
    public class UserInputProvider : IUserInputProvider
    {
        private const string MainHost = "MainInputProvider";

        private readonly IUserInputFactory _userInputFactory;

        public UserInputProvider(IUserInputFactory userInputFactory, string context = null)
        {
            _userInputFactory = userInputFactory ?? throw new ArgumentNullException(nameof(userInputFactory));

            MainDialogHost = userInputFactory.BuildDialogHost(MainHost);
            ContextualDialogHost = String.IsNullOrWhiteSpace(context) ? MainDialogHost : userInputFactory.BuildDialogHost(context);
        }

        public IDialogHost MainDialogHost { get; }

        public IDialogHost ContextualDialogHost { get; }

        public IOpenFileBrowser NewOpenFileBrowser()
        {
            return _userInputFactory.BuildOpenFileBrowser();
        }

        public IFolderBrowser NewFolderBrowser()
        {
            return _userInputFactory.BuildFolderBrowser();
        }

        public ISaveFileBrowser NewSaveFileBrowser()
        {
            return _userInputFactory.BuildSaveFileBrowser();
        }
    }
}
