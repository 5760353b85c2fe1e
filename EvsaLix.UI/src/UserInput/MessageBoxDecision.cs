/*
 * Decisions a message box returns; Unknown aliases None, both value 0.
 */
namespace EvsaLix.UI.UserInput
{
    public enum MessageBoxDecision
    {
        None,
        OK,
        Cancel,
        Yes,
        No,
        Unknown = None
    }
}
