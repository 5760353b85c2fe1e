namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Shows short messages in the snackbar area.
    /// </summary>
    public interface ISnackbar
    {
        /// <summary>
        /// Displays an snackbar message if it passes the snackbar rules
        /// </summary>
        /// <param name="message">Message to display in the snackbar message area</param>
        void ShowSnackbarMessage(SnackbarMessage message);
    }
}
