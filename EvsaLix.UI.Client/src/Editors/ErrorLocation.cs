/*
 * Two places an error can show; Inline is the zero default.
 */
namespace EvsaLix.UI.Editors
{
    public enum ErrorLocation
    {
        Inline,
        Popup
    }
}
