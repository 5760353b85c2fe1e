using System;
using EvsaLix.Extensions;
using DevExpress.Mvvm.UI;

namespace EvsaLix.UI.Wizard;

/// <summary>
/// Every view name resolves to a WizardPageControl; the page's own view comes from the DataContext
/// set during navigation.
/// </summary>
public class WizardViewLocator : IViewLocator
{
    private readonly DispatcherInvoker _invoker;

    /// <summary>
    /// Initializes a new instance of the <see cref="WizardViewLocator" /> class.
    /// </summary>
    /// <param name="invoker">The invoker.</param>
    public WizardViewLocator(DispatcherInvoker invoker)
    {
        _invoker = invoker;
    }

    /// <summary>
    /// Resolves the view by it's name.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>View</returns>
    public object ResolveView(string name)
    {
        // The control is built through the dispatcher invoker because WPF controls must be created
        // on the UI thread.
        return _invoker.Invoke(() => new WizardPageControl
        {
            Name = name
        });
    }

    public Type ResolveViewType(string name)
    {
        return typeof(WizardPageControl);
    }

    public string GetViewTypeName(Type type)
    {
        return type.Name;
    }
}
