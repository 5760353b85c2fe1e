/*
 * Defines three static routed commands for setup files, each carrying its keyboard gesture:
 * Ctrl+Shift+O opens, Ctrl+E saves and Ctrl+Shift+E saves as, so save and save-as differ only by
 * Shift.
 */
using System.Windows.Input;

namespace EvsaLix.UI {
#pragma warning disable S1118 // Utility classes should not have public constructors
    public static class SetupCommands {
        public static readonly RoutedCommand OpenSetup = new("OpenSetup", typeof(SetupCommands), new InputGestureCollection {
            new KeyGesture(Key.O, ModifierKeys.Control | ModifierKeys.Shift)
        });

        public static readonly RoutedCommand SaveSetup = new("SaveSetup", typeof(SetupCommands), new InputGestureCollection {
            new KeyGesture(Key.E, ModifierKeys.Control)
        });

        public static readonly RoutedCommand SaveSetupAs = new("SaveSetupAs", typeof(SetupCommands), new InputGestureCollection {
            new KeyGesture(Key.E, ModifierKeys.Control | ModifierKeys.Shift)
        });
    }
}
