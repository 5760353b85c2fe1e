/*
 * Button sets a message box can offer; OK, value 0, is the default.
 */
namespace EvsaLix.UI.UserInput
{
    public enum MessageBoxChoices
    {
        OK,
        OKCancel,
        YesNoCancel,
        YesNo
    }
}
