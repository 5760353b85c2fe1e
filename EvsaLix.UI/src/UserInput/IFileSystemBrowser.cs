/*
 * Base of the file and folder browsers: a settable title and a Show that returns a
 * FileBrowserResult.
 */
namespace EvsaLix.UI.UserInput
{
    public interface IFileSystemBrowser
    {
        string Title { get; set; }

        FileBrowserResult Show();
    }
}
