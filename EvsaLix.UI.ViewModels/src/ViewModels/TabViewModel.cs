/*
 * Keeps a named set of tab items keyed by Name and shows them through Tabs, sorted by SortOrder.
 * GetOrAddTab and RemoveTab edit the keyed cache. A DynamicData pipeline built in the constructor
 * re-sorts the items, sets or clears each item's parent, and mirrors the result into Tabs on the
 * UI scheduler. The flags are plain notifying properties, and each has an observable of its
 * changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using DynamicData;
using DynamicData.Kernel;
using EvsaLix.UI.Docking;
using EvsaLix.UI.Views;
using DynamicData.Binding;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels
{
    public class TabViewModel : IdentifiableViewModel, IVisibleAware, IEnablable, IWorkspaceAware
    {
        /// <summary>
        /// Keyed by Name. This cache is the source that Tabs mirrors after sorting.
        /// </summary>
        private readonly SourceCache<ITabItem, string> _tabs;
        private SortOrder _sortOrder;
        private bool _isVisible;
        private bool _isEnabled;
        private string _caption;
        private bool _isDocked;
        private bool _isFloating;
        private ITabItem _selectedTab;

        public TabViewModel(string name)
            : base(name)
        {
            _tabs = new SourceCache<ITabItem, string>(i => i.Name);

            // AutoRefresh re-sorts when an item's SortOrder changes after it was added.
            // DisposeMany disposes items removed from the cache. The whole pipeline ends when this
            // view model is disposed.
            _tabs.Connect()
                 .AutoRefresh(x => x.SortOrder)
                 .Sort(SortExpressionComparer<ITabItem>.Ascending(c => (IComparable)c.SortOrder))
                 .OnItemAdded(tabItem => tabItem.TrySetParent((IViewModel)this))
                 .OnItemRemoved(tabItem => tabItem.TrySetParent(null))
                 .ObserveOnUIScheduler()
                 .Bind(out _sortedTabs)
                 .DisposeMany()
                 .Subscribe()
                 .DisposeWith(this);

            // IsVisible, IsDocked and IsFloating start false; only enablement starts on.
            IsEnabled = true;
        }

        public ReadOnlyObservableCollection<ITabItem> Tabs => _sortedTabs;
        public ITabItem SelectedTab { get => _selectedTab; set => UpdateProperty(ref _selectedTab, value); }
        public string Caption { get => _caption; set => UpdateProperty(ref _caption, value); }
        public SortOrder SortOrder { get => _sortOrder; set => UpdateProperty(ref _sortOrder, value); }

        public ITabItem GetOrAddTab(ITabItem tab)
        {
            var outputTab = default(ITabItem);
            _tabs.Edit(s =>
            {
                // If a tab with the same name is already held, that existing item is returned and
                // the argument is not added.
                outputTab = s.Lookup(tab.Name).ValueOr(() =>
                {
                    s.AddOrUpdate(tab);
                    return tab;
                });

                // When the tab is disposed it is taken out of the cache. This subscription lives
                // until this view model is disposed.
                outputTab.WhenDisposed().Subscribe(_ => RemoveTab(outputTab)).DisposeWith(this);
            });

            return outputTab;
        }

        public void RemoveTab(ITabItem tab)
        {
            // A name that is not held returns early, so repeat calls for a removed tab do nothing.
            if (_tabs.Lookup(tab.Name) == default)
                return;

            _tabs.RemoveKey(tab.Name);
        }

        public bool IsVisible { get => _isVisible; set => UpdateProperty(ref _isVisible, value); }
        public IObservable<bool> VisibleChange => this.WhenAnyValue(x => x.IsVisible);

        public bool IsEnabled { get => _isEnabled; set => UpdateProperty(ref _isEnabled, value); }
        public IObservable<bool> EnableChange => this.WhenAnyValue(x => x.IsEnabled);

        public bool IsDocked { get => _isDocked; set => UpdateProperty(ref _isDocked, value); }
        public IObservable<bool> DockedChange => this.WhenAnyValue(x => x.IsDocked);

        public bool IsFloating { get => _isFloating; set => UpdateProperty(ref _isFloating, value); }
        public IObservable<bool> FloatingChange => this.WhenAnyValue(x => x.IsFloating);

        private readonly ReadOnlyObservableCollection<ITabItem> _sortedTabs;
    }
}
