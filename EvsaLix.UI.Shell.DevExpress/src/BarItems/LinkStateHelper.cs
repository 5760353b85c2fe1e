/*
 * Links a bar item link's data context to its control strategy: when the context reports enable or
 * visibility changes, the strategy is told to refresh, and the strategy can ask Disable and Hide
 * for the current state. Dispose ends the subscriptions.
 */
using System;
using System.Reactive.Disposables;
using EvsaLix.UI.Views;
using DevExpress.Xpf.Bars;

namespace EvsaLix.UI.Shell.BarItems
{
    internal sealed class LinkStateHelper : IDisposable
    {
        private readonly IEnablable _enablable;

        private readonly IVisibleAware _visibleAware;

        private CompositeDisposable _disposables;

        public LinkStateHelper(BarItemLinkControlStrategy strategy, BarItemLinkBase linkBase)
        {
            _disposables = new CompositeDisposable();
            // A null link, or a data context implementing neither interface, leaves both fields
            // null and subscribes to nothing.
            if (linkBase?.DataContext is IEnablable enablable)
            {
                _enablable = enablable;
                // Changes are moved onto the UI scheduler before the strategy updates the link.
                enablable.EnableChange.ObserveOnUIScheduler()
                    .Subscribe(_ => strategy.UpdateIsEnabled())
                    .DisposeWith(_disposables);
            }

            if (linkBase?.DataContext is IVisibleAware visibleAware)
            {
                _visibleAware = visibleAware;
                visibleAware.VisibleChange.ObserveOnUIScheduler()
                    .Subscribe(_ => strategy.UpdateVisibility())
                    .DisposeWith(_disposables);
            }
        }

        public void Dispose()
        {
            _disposables?.Dispose();
            // Nulling the field makes repeated Dispose calls do nothing.
            _disposables = null;
        }

        /// <summary>
        /// True only when the data context is IEnablable and reports disabled; with no such context
        /// it is false.
        /// </summary>
        public bool Disable() => _enablable?.IsEnabled == false;

        public bool Hide() => _visibleAware?.IsVisible == false;
    }
}
