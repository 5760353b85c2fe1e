/*
 * Default is the zero value, so Depth0 through Depth5 hold the values 1 through 6.
 */
namespace EvsaLix.UI.Controls
{
    public enum Depth
    {
        Default,
        Depth0,
        Depth1,
        Depth2,
        Depth3,
        Depth4,
        Depth5
    }
}
