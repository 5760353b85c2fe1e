/*
 * Base class for the table view models. It keeps an IsVisible flag that starts true and then
 * follows the negation of the controller's IsVisibleChange events. It exposes that flag as an
 * observable for IVisibleAware consumers.
 */
using System;

using EvsaLix.Client;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.Views;

using ReactiveUI;

namespace MotionUtility.UI.ViewModels
{
    public class TableControlViewModel : ViewModelBase, IVisibleAware
    {
        private bool _isVisible = true;

        public TableControlViewModel(ITableController tableControl)
        {
           
            tableControl.IsVisibleChange.Subscribe(isVisible =>
                {
                    // The controller's flag is inverted, so a controller value of true sets
                    // IsVisible to false.
                    IsVisible = !isVisible;
                });
        }

        public bool IsVisible
        {
            get => _isVisible;
            set { UpdateProperty(ref _isVisible, value); }
        }

        /// <summary>
        /// WhenAnyValue emits the current IsVisible first, then each later change.
        /// </summary>
        public IObservable<bool> VisibleChange => ReactiveUI.WhenAnyMixin.WhenAnyValue<TableControlViewModel, bool>(this, x => x.IsVisible);
    }
}
