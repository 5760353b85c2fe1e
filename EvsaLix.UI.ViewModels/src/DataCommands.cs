using System.Windows.Input;


namespace EvsaLix.UI
{
    /// <summary>
    /// DataCommands bound to the CCD for data manipulations
    /// </summary>
    public static class DataCommands
    {
        #region Public Fields
        /// <summary>
        /// Command for playing a SPC file
        /// </summary>
        public static readonly RoutedCommand PlayBackFile = new RoutedCommand(
            "PlayBackFile",
            typeof(DataCommands),
            new InputGestureCollection() { new KeyGesture(Key.B, ModifierKeys.Control) }
        );

        /// <summary>
        /// Command for opening a data file
        /// </summary>
        public static readonly RoutedCommand OpenData = ApplicationCommands.Open;

        /// <summary>
        /// Command for saving the data file after opening
        /// </summary>
        public static readonly RoutedCommand SaveData = ApplicationCommands.Save;

        /// <summary>
        /// Command for doing a save as after opening data file
        /// </summary>
        public static readonly RoutedCommand SaveDataAs = ApplicationCommands.SaveAs;

        /// <summary>
        /// Command for capturing/un-capturing (pausing) data
        /// </summary>
        public static readonly RoutedCommand ToggleCapture = new RoutedCommand(
            "ToggleCapture",
            typeof(DataCommands),
            new InputGestureCollection() { new KeyGesture(Key.Space, ModifierKeys.Control) }
        );

        /// <summary>
        /// Command for playing back a data file and moving to next frame
        /// </summary>
        public static readonly RoutedCommand LoadNextFrame = new RoutedCommand(
            "LoadNextFrame",
            typeof(DataCommands),
            new InputGestureCollection() { new KeyGesture(Key.Right, ModifierKeys.Control) }
        );

        /// <summary>
        /// Command for playing back a data file and moving to previous frame
        /// </summary>
        public static readonly RoutedCommand LoadPreviousFrame = new RoutedCommand(
            "LoadPreviousFrame",
            typeof(DataCommands),
            new InputGestureCollection() { new KeyGesture(Key.Left, ModifierKeys.Control) }
        );

        /// <summary>
        /// Command for starting or shuting down Domain Service if the CCD command is active/open 
        /// Reset and restart the DomainDataService
        /// This call also tells the Default Presenter Manager to reset it's cache of Use CAses
        /// The Domain Data Service constructor tells it to reset, so this has to come after shutting down and restarting the DDS
        /// </summary>
        public static readonly RoutedCommand ResetData = new RoutedCommand(
            "ResetData",
            typeof(DataCommands),
            new InputGestureCollection() { new KeyGesture(Key.R, ModifierKeys.Control) }
        );

        /// <summary>
        /// Has no default key gesture, so it can only be invoked through bindings or code.
        /// </summary>
        public static readonly RoutedCommand ChartResult = new RoutedCommand(
            "ChartResult",
            typeof(DataCommands));
        #endregion
    }
}
