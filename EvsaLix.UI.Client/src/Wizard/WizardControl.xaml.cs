/*
 * Hosts a wizard in a navigation frame. Whenever the DataContext changes, the frame is emptied and
 * its history cleared; for a non-null new context, TryPerformOnDataContext is given an action that
 * passes the IWizardViewModel's LoadCommand a frame navigation service bound to NavigationRoot
 * with a dispatcher-backed wizard view locator. The control then raises its own change event,
 * which is exposed only through IDataContextHost, and it also exposes DataContext and Dispatcher
 * through explicit interface members.
 */
using EvsaLix.UI.Views;
using DevExpress.Mvvm.UI;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using IDispatcherProtected = EvsaLix.UI.Views.IDispatcherProtected;

namespace EvsaLix.UI.Wizard
{
    /// <summary>
    /// Interaction logic for WizardControl.xaml
    /// </summary>
    public partial class WizardControl : UserControl, IDataContextHost, IDispatcherProtected
    {
        public WizardControl()
        {
            this.InitializeComponent();
            this.DataContextChanged += WhenDataContextChanges;
        }

        private void WhenDataContextChanges(object sender, DependencyPropertyChangedEventArgs e)
        {
            //Reset the navigation control for the next dialog to open
            this.NavigationRoot.Content = null;
            // Clearing runs even when the new context is null, so pages from a previous wizard do
            // not stay in the frame.
            this.NavigationRoot.Journal.ClearNavigationHistory();

            if (e.NewValue != null)
            {
                this.TryPerformOnDataContext<IWizardViewModel>((context) =>
                {
                    var viewService = new DevExpress.Xpf.WindowsUI.Navigation.FrameNavigationService { Frame = this.NavigationRoot, ViewLocator = new WizardViewLocator(new EvsaLix.Extensions.DispatcherInvoker(Dispatcher)) };
                    context.LoadCommand.Execute(viewService);
                });
            }

            // Raised after LoadCommand.Execute has been called, so IDataContextHost subscribers
            // see the new context already handed its navigation service.
            InternalDataContextChange?.Invoke(this, System.EventArgs.Empty);
        }

        event System.EventHandler IDataContextHost.DataContextChanged
        {
            add
            {
                InternalDataContextChange += value;
            }
            remove
            {
                InternalDataContextChange -= value;
            }
        }
        /// <summary>
        /// Backing delegate for the explicit IDataContextHost.DataContextChanged event; it stays
        /// separate from the WPF DataContextChanged event.
        /// </summary>
        event System.EventHandler InternalDataContextChange;

        object IDataContextHost.DataContext
        {
            get
            {
                return this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        Dispatcher IDispatcherProtected.Dispatcher
        {
            get
            {
                return this.Dispatcher;
            }
        }
    }
}
