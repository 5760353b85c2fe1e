/*
 * Wraps one view model as named, captioned group content with a sort order, enablement, visibility
 * and an optional template provider, and makes itself the content's parent.
 */
using System;
using EvsaLix.UI.Templating;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.Views;
using System.Reactive.Linq;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels
{
    public class ViewGroupViewModel<T> : ViewModelBase, IViewGroup<T>, IVisibleAware, IEnablable, IScopeTemplated where T : class, IViewModel
    {
        private T _content;
        private string _caption;
        private bool _isEnabled;
        private bool _isVisible;
        private SortOrder _sortOrder;
        private IDataTemplateProvider _uiTemplate;

        public ViewGroupViewModel(string name, T content)
        {
            Name = name;
            // Content is set only here; the private setter still raises a change notification.
            Content = content;
            IsVisible = true;
            IsEnabled = true;
            content.TrySetParent(this);
        }

        public T Content { get => _content; private set => UpdateProperty(ref _content, value); }
        public string Name { get; }
        public string Caption { get => _caption; set => UpdateProperty(ref _caption, value); }
        public SortOrder SortOrder { get => _sortOrder; set => UpdateProperty(ref _sortOrder, value); }
        public bool IsEnabled { get => _isEnabled; set => UpdateProperty(ref _isEnabled, value); }
        /// <summary>
        /// Emits the current IsEnabled on subscription and on each later change, via ReactiveUI's
        /// WhenAnyValue.
        /// </summary>
        public IObservable<bool> EnableChange => this.WhenAnyValue(x => x.IsEnabled);
        public bool IsVisible { get => _isVisible; set => UpdateProperty(ref _isVisible, value); }
        public IObservable<bool> VisibleChange => this.WhenAnyValue(x => x.IsVisible);
        /// <summary>
        /// Untyped access for code that only knows IViewGroup; it returns the same instance as
        /// Content.
        /// </summary>
        object? IViewGroup.Content => Content;
        /// <summary>
        /// Unset by default; the group itself supplies no template.
        /// </summary>
        public IDataTemplateProvider UITemplate { get => _uiTemplate; set => UpdateProperty(ref _uiTemplate, value); }
    }
}
