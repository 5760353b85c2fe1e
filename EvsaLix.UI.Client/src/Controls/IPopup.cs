namespace EvsaLix.UI.Controls
{
    /// <summary>
    /// A popup can appear to the user to request input from the user.
    /// </summary>
    public interface IPopup
    {
        /// <summary>
        /// Reports whether the popup is shown, so callers can check before calling Open or Close.
        /// </summary>
        bool IsOpen { get; }

        void Close();

        void Open();
    }
}
