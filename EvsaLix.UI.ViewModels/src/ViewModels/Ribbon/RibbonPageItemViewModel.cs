using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Views;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels.Ribbon
{
    /// <summary>
    /// View model for the ribbon page item
    /// </summary>
    public class RibbonPageItemViewModel : IdentifiableViewModel, IRibbonPageItem
    {
        //Property change tracking fields
        private readonly RibbonViewModel _ribbon;
        private bool _isEnabled;
        private bool _isVisible;
        private SortOrder _sortOrder;

        /// <summary>
        /// Creates a new instance
        /// </summary>
        /// <param name="ribbon">The parent ribbon</param>
        /// <param name="name">The page item name</param>
        public RibbonPageItemViewModel(RibbonViewModel ribbon, string name)
            : base(name)
        {
            // Items start enabled and visible; the values are set through the properties, so
            // change notification applies from construction.
            IsEnabled = true;
            IsVisible = true;

            // The ribbon is stored after the initial property assignments, so nothing in those
            // setters may rely on it.
            _ribbon = ribbon;
        }

        /// <summary>
        /// Disposing a page item unregisters it from the parent ribbon before the base disposal
        /// runs, so the ribbon never keeps a reference to a disposed item.
        /// </summary>
        protected override ValueTask DisposeAsync(bool disposing)
        {
            _ribbon.RemovePageItem(this);

            return base.DisposeAsync(disposing);
        }

        /// <summary>
        /// The ribbon orders page items by this value; a change raises property notification so
        /// observers can re-sort.
        /// </summary>
        public SortOrder SortOrder
        {
            get => _sortOrder;
            set => this.UpdateProperty(ref _sortOrder, value);
        }

        /// <inheritdoc />
        public bool IsEnabled
        {
            get => _isEnabled;
            set => this.UpdateProperty(ref _isEnabled, value);
        }

        /// <summary>
        /// Event that occurs when <see cref="IsEnabled"/> changes
        /// </summary>
        public IObservable<bool> EnableChange => this.WhenAnyValue(x => x.IsEnabled);

        /// <inheritdoc />
        public bool IsVisible
        {
            get => _isVisible;
            set => this.UpdateProperty(ref _isVisible, value);
        }

        /// <summary>
        /// Event that occurs when <see cref="IsVisible"/> changes
        /// </summary>
        public IObservable<bool> VisibleChange => this.WhenAnyValue(x => x.IsVisible);
    }
}
