/*
 * Builds user input components; the message box, progress updater and dialog host take a host
 * string, while the three browsers take none.
 */
namespace EvsaLix.UI.UserInput
{
    public interface IUserInputFactory
    {
        IFolderBrowser BuildFolderBrowser();
        IMessageBox BuildMessageBox(string host);
        IOpenFileBrowser BuildOpenFileBrowser();

        IProgressUpdater BuildProgressUpdator(string host);

        ISaveFileBrowser BuildSaveFileBrowser();

        IDialogHost BuildDialogHost(string host);
    }
}
