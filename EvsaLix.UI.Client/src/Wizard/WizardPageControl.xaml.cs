/*
 * Hosts a wizard page view. When navigation reaches it, a WizardPageViewModel passed as the
 * navigation parameter becomes its DataContext. Every DataContext change is re-raised with empty
 * arguments through IDataContextHost.DataContextChanged. The navigating-from and navigated-from
 * callbacks do nothing.
 */
using System;
using System.Windows;
using DevExpress.Xpf.WindowsUI.Navigation;
using EvsaLix.UI.Views;
using INavigationAware=DevExpress.Xpf.WindowsUI.Navigation.INavigationAware;
using NavigationEventArgs=DevExpress.Xpf.WindowsUI.Navigation.NavigationEventArgs;

namespace EvsaLix.UI.Wizard;

/// <summary>
/// Interaction logic for WizardPageControl.xaml
/// </summary>
public partial class WizardPageControl : INavigationAware,
    IDataContextHost,
    IDispatcherProtected
{
    public WizardPageControl()
    {
        InitializeComponent();
        DataContextChanged += WhenDataContextChanges;
    }

    #region IDataContextHost Members

    /// <summary>
    /// Implemented explicitly because the control's own DataContextChanged uses
    /// DependencyPropertyChangedEventHandler, while subscribers here get plain EventHandler calls
    /// forwarded by WhenDataContextChanges.
    /// </summary>
    event EventHandler IDataContextHost.DataContextChanged
    {
        add => InternalDataContextChange += value;
        remove => InternalDataContextChange -= value;
    }

    #endregion

    #region INavigationAware Members

    public void NavigatedTo(NavigationEventArgs e)
    {
        // Any other parameter leaves the existing DataContext unchanged.
        if (e.Parameter is WizardPageViewModel viewModel)
        {
            DataContext = viewModel;
        }
    }

    public void NavigatingFrom(NavigatingEventArgs e)
    {
    }

    public void NavigatedFrom(NavigationEventArgs e)
    {
    }

    #endregion

    private event EventHandler InternalDataContextChange;

    private void WhenDataContextChanges(object sender, DependencyPropertyChangedEventArgs e)
    {
        InternalDataContextChange?.Invoke(this, EventArgs.Empty);
    }
}
