/*
 * Two hint placements; Fixed is the zero default value.
 */
namespace EvsaLix.UI.Editors
{
    public enum HintLocation
    {
        Fixed,
        Floating
    }
}
