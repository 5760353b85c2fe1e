using System.Windows;

namespace EvsaLix.Composition
{
    // Inside the namespace, so it wins over the EvsaLix.Application namespace.
    using Application = System.Windows.Application;

    /// <summary>
    /// Configures the application before the main window is created.
    /// </summary>
    public interface IWpfInitializer
    {
        void Initialize(Application application);
    }

    /// <summary>
    /// Configures the main window after it is created and before it is shown.
    /// </summary>
    public interface IWpfWindowInitializer
    {
        void Initialize(Window window);
    }
}
