/*
 * Declares three shared routed commands. Each one fires on a letter pressed with Ctrl+Shift, and
 * also on the same letter with Alt added.
 */
using System.Windows.Input;

namespace EvsaLix.UI.Views
{
    public static class ViewCommands
    {
        /// <summary>
        /// nameof supplies the command name, and ViewCommands is the owner type. Because the field
        /// is static readonly, every window that binds it shares these gestures.
        /// </summary>
        public static readonly RoutedCommand ToggleFactory = new RoutedCommand(nameof(ToggleFactory), typeof(ViewCommands))
        {
            InputGestures =
            {
                new KeyGesture(Key.F, ModifierKeys.Control | ModifierKeys.Shift),
                new KeyGesture(Key.F, ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift)
            }
        };

        public static readonly RoutedCommand ToggleAdvanced = new RoutedCommand(nameof(ToggleAdvanced), typeof(ViewCommands))
        {
            InputGestures =
            {
                new KeyGesture(Key.A, ModifierKeys.Control | ModifierKeys.Shift),
                new KeyGesture(Key.A, ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift)
            }
        };

        public static readonly RoutedCommand ToggleDiagnostics = new RoutedCommand(nameof(ToggleDiagnostics), typeof(ViewCommands))
        {
            InputGestures =
            {
                new KeyGesture(Key.D, ModifierKeys.Control | ModifierKeys.Shift),
                new KeyGesture(Key.D, ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift)
            }
        };
    }
}
