/*
 * Base class for the three control view models. It keeps the connector, and IsVisible follows the
 * IsConnected flag of each ConnectionChanged event. VisibleChange exposes IsVisible as an
 * observable for IVisibleAware.
 */
using System;
using EvsaLix.UI.Views;
using EvsaLix.UI.ViewModels;
using EvsaLix.Syvenex.Interfaces;
using System.Reactive.Linq;
using ReactiveUI;

namespace EvsaLix.UI.Table.ViewModels
{
    public class TableControlViewModel : ViewModelBase, IVisibleAware
    {
        /// <summary>
        /// The flag starts true, so controls are visible until the first connection event, even
        /// while disconnected.
        /// </summary>
        private bool _isVisible = true;

        public TableControlViewModel(ISyvenexConnector connector)
        {
            Connector = connector;
            connector.ConnectionChanged += (s, e) =>
            {
                IsVisible = e.IsConnected;
            };
        }

        public bool IsVisible 
        {
            get => _isVisible;
            set
            {
                UpdateProperty(ref _isVisible, value);
            }
        }

        public ISyvenexConnector Connector { get; }

        /// <summary>
        /// Each read of this property builds a new WhenAnyValue observable, which emits the current
        /// value first.
        /// </summary>
        public IObservable<bool> VisibleChange => this.WhenAnyValue(x => x.IsVisible);
    }
}
