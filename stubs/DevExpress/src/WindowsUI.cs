// Stands in for DevExpress (DevExpress.Xpf.WindowsUI, .WindowsUI.Navigation): compile-level
// replacement, called members only.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.WindowsUI.Navigation;

namespace DevExpress.Xpf.WindowsUI
{
    public class NavigationFrame : ContentControl
    {
        public Journal Journal { get; } = new Journal();
    }
}

namespace DevExpress.Xpf.WindowsUI.Navigation
{
    public interface INavigationAware
    {
        void NavigatedTo(NavigationEventArgs e);

        void NavigatingFrom(NavigatingEventArgs e);

        void NavigatedFrom(NavigationEventArgs e);
    }

    public class NavigationEventArgs : System.EventArgs
    {
        public NavigationEventArgs(object content, object parameter)
        {
            Content = content;
            Parameter = parameter;
        }

        public object Content { get; }

        public object Parameter { get; }
    }

    public class NavigatingEventArgs : CancelEventArgs
    {
        public NavigatingEventArgs(object parameter)
        {
            Parameter = parameter;
        }

        public object Parameter { get; }
    }

    /// <summary>
    /// Back history of a frame: each entry is a shown view and the parameter it was shown with.
    /// </summary>
    public class Journal
    {
        internal Stack<NavigationEventArgs> BackStack { get; } = new Stack<NavigationEventArgs>();

        public bool CanGoBack => BackStack.Count > 0;

        public void ClearNavigationHistory() => BackStack.Clear();
    }

    /// <summary>
    /// Shows the view the locator resolves in the frame and tells views implementing
    /// INavigationAware when they are left and shown.
    /// </summary>
    public class FrameNavigationService : INavigationService
    {
        private object _currentParameter;

        public NavigationFrame Frame { get; set; }

        public IViewLocator ViewLocator { get; set; }

        public bool CanGoBack => Frame.Journal.CanGoBack;

        public object Current => Frame.Content;

        public void ClearNavigationHistory() => Frame.Journal.ClearNavigationHistory();

        /// <summary>
        /// Popped entries are not kept for going forward; the DevExpress journal can also go
        /// forward.
        /// </summary>
        public void GoBack()
        {
            if (CanGoBack)
            {
                var entry = Frame.Journal.BackStack.Pop();
                Show(entry.Content, entry.Parameter);
            }
        }

        /// <summary>
        /// viewModel and parentViewModel are ignored here, whereas the DevExpress service passes
        /// them to the view it creates.
        /// </summary>
        public void Navigate(string viewType, object viewModel, object param, object parentViewModel, bool saveToJournal)
        {
            if (saveToJournal && Frame.Content != null)
            {
                Frame.Journal.BackStack.Push(new NavigationEventArgs(Frame.Content, _currentParameter));
            }

            Show(ViewLocator.ResolveView(viewType), param);
        }

        private void Show(object view, object param)
        {
            var previous = Frame.Content;
            (previous as INavigationAware)?.NavigatingFrom(new NavigatingEventArgs(param));
            // A Cancel set in NavigatingFrom is never read, so the switch always goes ahead; in
            // DevExpress a cancelled NavigatingFrom keeps the current view.
            Frame.Content = view;
            _currentParameter = param;
            (previous as INavigationAware)?.NavigatedFrom(new NavigationEventArgs(view, param));
            (view as INavigationAware)?.NavigatedTo(new NavigationEventArgs(view, param));
        }
    }
}
