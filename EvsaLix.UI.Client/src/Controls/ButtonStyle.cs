/*
 * Eleven button styles: four floating action variants, four raised variants, then flat and two
 * tool styles.
 */
namespace EvsaLix.UI.Controls
{
    public enum ButtonStyle
    {
        FloatingAction,
        FloatingActionDark,
        FloatingActionLight,
        FloatingActionAccent,

        Raised,
        RaisedDark,
        RaisedLight,
        RaisedAccent,

        Flat,
        Tool,
        ToolForeground
    }
}
