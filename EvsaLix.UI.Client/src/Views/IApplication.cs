namespace EvsaLix.UI.Views
{
    /// <summary>
    /// An application requires methods to control its current state.
    /// </summary>
    public interface IApplication
    {
        /// <summary>
        /// Restart the application.
        /// </summary>
        void Restart();

        /// <summary>
        /// Shutdown the application.
        /// </summary>
        void Shutdown();
    }
}
