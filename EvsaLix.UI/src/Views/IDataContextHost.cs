using System;

namespace EvsaLix.UI.Views
{
    // Interface for a view binds a DataContext on a DependencyObject set afterwards.
    public interface IDataContextHost
    {
        // The DataContext needed for property binding.
        object DataContext { get; set; }

        /// <summary>
        /// Raised when DataContext is replaced, so bindings can be set up again.
        /// </summary>
        event EventHandler DataContextChanged;
    }
}
