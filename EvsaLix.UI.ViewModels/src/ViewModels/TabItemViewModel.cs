using System;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Templating;
using EvsaLix.UI.Views;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels
{
    /// <summary>
    /// Provides a view model intended to display and manage a view on a <see cref="ITabControl{TViews}"/>.
    /// </summary>
    /// <typeparam name="T">The type of the view model expressed in the tab.</typeparam>
    public class TabItemViewModel<T> : IdentifiableViewModel, IContentTabItem<T>
        where T : class, IViewModel
    {
        private bool _isEnabled;
        private bool _isSelected;
        /// <summary>
        /// IsVisible and IsEnabled both start false, so a new tab is hidden and disabled until they
        /// are set.
        /// </summary>
        private bool _isVisible;
        /// <summary>
        /// Starts at default(SortOrder) until it is set.
        /// </summary>
        private SortOrder _sortOrder;
        private IDataTemplateProvider _uiTemplate;
        private string _caption;

        /// <summary>
        /// Initializes a new instance of the <see cref="TabItemViewModel{T}"/> class.
        /// </summary>
        /// <param name="name">The unique name.</param>
        /// <param name="content">The content.</param>
        public TabItemViewModel(string name, T content) : base(name)
        {
            // Content is stored before the parent is set, so the parent can already read Content.
            Content = content;
            // This is a Try call, so content that does not accept a parent is left as it is.
            content.TrySetParent(this);
        }

        /// <summary>
        /// Gets or sets the user-facing caption of the tab.
        /// </summary>
        public string Caption
        {
            get => _caption;
            set => this.UpdateProperty(ref _caption, value);
        }

        /// <summary>
        /// Gets or sets a value indicating if the tab is the currently selected item in the tab collection.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            // Setting this is how SelectTab asks the tab collection to select this tab; setting
            // false does not pick another tab.
            set => this.UpdateProperty(ref _isSelected, value);
        }

        /// <summary>
        /// Gets or sets the sort order of the tab.
        /// </summary>
        public SortOrder SortOrder
        {
            get => _sortOrder;
            set => this.UpdateProperty(ref _sortOrder, value);
        }

        /// <summary>
        /// Notifies the tab collection that this tab item should become the selected item.
        /// </summary>
        public void SelectTab() => IsSelected = true;

        /// <summary>
        /// Gets a value indicating whether the <see cref="IEnablable"/> is enabled.
        /// </summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set => this.UpdateProperty(ref _isEnabled, value);
        }

        /// <summary>
        /// Gets an observable notifying of a change in availability.
        /// </summary>
        public IObservable<bool> EnableChange => this.WhenAnyValue(x => x.IsEnabled);

        /// <summary>
        /// Gets a value indicating whether the <see cref="IVisibleAware"/> is visible.
        /// </summary>
        public bool IsVisible
        {
            get => _isVisible;
            set => this.UpdateProperty(ref _isVisible, value);
        }

        /// <summary>
        /// Gets an observable notifying of a change in visibility.
        /// </summary>
        public IObservable<bool> VisibleChange => this.WhenAnyValue(x => x.IsVisible);

        /// <summary>
        /// Gets or sets the <see cref="IDataTemplateProvider"/> to be used when constructing the visual representation of the tab item.
        /// </summary>
        public IDataTemplateProvider UITemplate
        {
            get => _uiTemplate;
            set => this.UpdateProperty(ref _uiTemplate, value);
        }

        /// <summary>
        /// Gets the content of the tab.
        /// </summary>
        public T Content { get; }

        /// <summary>
        /// The non-generic interface exposes the same Content object typed as IViewModel.
        /// </summary>
        IViewModel IContentTabItem.Content => Content;
    }
}
