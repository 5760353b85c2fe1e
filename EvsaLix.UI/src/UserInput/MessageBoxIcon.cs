/*
 * Icons a message box can show; None, value 0, is the default.
 */
namespace EvsaLix.UI.UserInput
{
    public enum MessageBoxIcon
    {
        None,
        Error,
        Question,
        Warning,
        Asterisk,
        Information
    }
}
