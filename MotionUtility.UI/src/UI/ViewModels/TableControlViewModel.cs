/*
 * Base for the table panels. It holds the non-null controller and keeps IsVisible in step with the
 * controller's visibility events. VisibleChange exposes those changes as an observable.
 */
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.Views;
using ReactiveUI;
using System;
using System.Reactive.Linq;

namespace MotionUtility.UI.ViewModels
{
    public class TableControlViewModel : ViewModelBase, IVisibleAware
    {
        /// <summary>
        /// Shared with the derived view models, which subscribe to its events and write to it.
        /// </summary>
        protected ITableController _tableController;
        /// <summary>
        /// Defaults to visible, so derived constructors load values before the first
        /// IsVisibleChange arrives.
        /// </summary>
        private bool _isVisible = true;

        public TableControlViewModel(ITableController tableController)
        {
            _tableController = tableController ?? throw new ArgumentNullException(nameof(tableController));

            // IsVisible follows each value that IsVisibleChange emits (hardware detected).
            _tableController.IsVisibleChange.Subscribe(isVisible =>
            {
                IsVisible = isVisible;
            });
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => UpdateProperty(ref _isVisible, value);
        }

        /// <summary>
        /// Emits the current value on subscription, then each change.
        /// </summary>
        public IObservable<bool> VisibleChange => this.WhenAnyValue(x => x.IsVisible);
    }
}
