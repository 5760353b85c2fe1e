/*
 * Two error visibility modes; Always is the zero default value.
 */
namespace EvsaLix.UI.Editors
{
    public enum ErrorVisibility
    {
        Always,
        Focus
    }
}
