/*
 * Declares an element whose visibility and enabled state can be read, observed, and changed
 * through tasks. It can also be unloaded, and it loads by accepting an IOnDemandUIBuilderVisitor.
 */
using System;
using System.Threading.Tasks;

namespace EvsaLix.UI.Views
{
    public interface IOnDemandUILoaderElement
    {
        IObservable<bool> VisibleChange { get; }
        IObservable<bool> EnabledChange { get; }

        bool IsVisible { get; }
        bool IsEnabled { get; }

        Task Disable();

        Task Enable();

        Task Hide();

        Task Show();

        Task Unload();

        Task Load(IOnDemandUIBuilderVisitor visitor);
    }
}
