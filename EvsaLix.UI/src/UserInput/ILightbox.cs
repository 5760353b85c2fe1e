/*
 * Declares an overlay with size, id, modal and full-screen settings that raises property change
 * notifications and supports asynchronous disposal. It can be dismissed through a method or
 * through DismissCommand.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using EvsaLix.Extensions;

namespace EvsaLix.UI.UserInput
{
    public interface ILightbox : INotifyPropertyChanged, INotifyAsyncDisposed, IAsyncDisposable
    {
        event EventHandler Dismissed;

        ICommand DismissCommand { get; }
        double Height { get; set; }
        string Id { get; set; }
        /// <summary>
        /// IsDismissed and IsClosed are separate read-only flags, matching the separate Dismiss and
        /// Close methods.
        /// </summary>
        bool IsDismissed { get; }
        bool IsClosed { get; }
        bool IsFullScreen { get; set; }
        bool IsModal { get; set; }
        bool IsVisible { get; }
        double Width { get; set; }

        void Close();

        void Dismiss();
    }
}
