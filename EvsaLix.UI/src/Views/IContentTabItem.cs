/*
 * Declares a tab item whose content is a view model. The generic form redeclares Content with new
 * so that it is typed as T.
 */
using System.ComponentModel;
using EvsaLix.Extensions;

namespace EvsaLix.UI.Views
{
    public interface IContentTabItem : ITabItem, IEnablable, IVisibleAware, INotifyPropertyChanged, INotifyDisposed
    {
        IViewModel Content { get; }
    }

    public interface IContentTabItem<T> : IContentTabItem where T : class, IViewModel
    {
        new T Content { get; }
    }
}
