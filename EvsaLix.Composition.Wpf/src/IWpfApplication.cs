using System;
using System.Threading.Tasks;

namespace EvsaLix.Composition
{
    public interface IWpfApplication
    {
        /// <summary>
        /// Gets a value indicating whether this instance is running.
        /// </summary>
        bool IsRunning { get; }

        /// <summary>
        /// Called when the application closes.
        /// </summary>
        event EventHandler? ApplicationExited;

        /// <summary>
        /// Called when the application is running.
        /// </summary>
        event EventHandler? ApplicationRunning;

        /// <summary>
        /// Starts the main window.
        /// </summary>
        void Start(WpfOptions wpfOptions);

        /// <summary>
        /// Starts from a composition graph; a repeat call reapplies initializers to the running
        /// window.
        /// </summary>
        void Start(CompositionGraph compositionGraph);

        /// <summary>
        /// Stops this instance.
        /// </summary>
        /// <returns>Task.</returns>
        Task Stop();
    }
}
