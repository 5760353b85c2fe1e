/*
 * Two click behaviours for an edit field; Disabled is the zero default.
 */
namespace EvsaLix.UI.Editors
{
    public enum EditClickMode
    {
        Disabled,
        SelectAll
    }
}
