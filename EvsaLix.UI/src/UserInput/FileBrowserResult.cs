/*
 * Results that IFileSystemBrowser.Show returns; OK is an alias of Ok, sharing its value.
 */
namespace EvsaLix.UI.UserInput
{
    public enum FileBrowserResult
    {
        None,
        Ok,
        Cancel,
        OK = Ok
    }
}
