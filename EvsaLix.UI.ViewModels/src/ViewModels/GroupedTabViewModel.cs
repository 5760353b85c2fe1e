/*
 * Holds the tabs of one tab group, unique by name and shown sorted by ascending SortOrder. It also
 * holds the group's selection, caption and its enabled, visible, docked and floating flags. Tabs
 * enter through GetOrAddTab into a keyed cache. A reactive pipeline re-sorts when a tab's
 * SortOrder changes, moves updates onto the UI scheduler and mirrors them into Tabs. Each flag has
 * an observable that, as WhenAnyValue does, gives its current value and then its changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Docking;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.Views;

using DynamicData;
using DynamicData.Binding;
using DynamicData.Kernel;

using ReactiveUI;

namespace EvsaLix.UI.ViewModels {
    public  class GroupedTabViewModel : IdentifiableViewModel, IVisibleAware, IEnablable, IWorkspaceAware {
        private readonly ReadOnlyObservableCollection<ITabItem> _sortedTabs;
        private readonly SourceCache<ITabItem, String> _tabs;
        private String _caption;
        private Boolean _isDocked;
        private Boolean _isEnabled;
        private Boolean _isFloating;
        private Boolean _isVisible;
        private ITabItem _selectedTab;
        private SortOrder _sortOrder;

        public GroupedTabViewModel(String name)
            : base(name) {
            _tabs = new SourceCache<ITabItem, String>(i => i.Name);

            // Unlike the grouped tab item, no parent is assigned to tabs here. DisposeMany
            // disposes each tab when it is removed from the cache or when the pipeline is torn
            // down.
            _tabs.Connect()
                 .AutoRefresh(x => x.SortOrder)
                 .Sort(SortExpressionComparer<ITabItem>.Ascending(x => x.SortOrder))
                 .ObserveOnUIScheduler()
                 .Bind(out _sortedTabs)
                 .DisposeMany()
                 .Subscribe()
                 .DisposeWith(this);

            // Starts enabled, while the visible, docked and floating flags start false.
            IsEnabled = true;
        }

        public ReadOnlyObservableCollection<ITabItem> Tabs {
            get { return _sortedTabs; }
        }

        /// <summary>
        /// Not linked to Tabs: removing a tab does not clear this value.
        /// </summary>
        public ITabItem SelectedTab {
            get { return _selectedTab; }
            set { this.UpdateProperty(ref _selectedTab, value); }
        }

        public String Caption {
            get { return _caption; }
            set { this.UpdateProperty(ref _caption, value); }
        }

        public SortOrder SortOrder {
            get { return _sortOrder; }
            set { this.UpdateProperty(ref _sortOrder, value); }
        }

        public Boolean IsEnabled {
            get { return _isEnabled; }
            set { this.UpdateProperty(ref _isEnabled, value); }
        }

        #region IEnablable Implementation

        public IObservable<Boolean> EnableChange {
            get { return this.WhenAnyValue(x => x.IsEnabled); }
        }

        #endregion

        #region IVisibleAware Implementation

        public Boolean IsVisible {
            get { return _isVisible; }
            set { this.UpdateProperty(ref _isVisible, value); }
        }

        public IObservable<Boolean> VisibleChange {
            get { return this.WhenAnyValue(x => x.IsVisible); }
        }

        #endregion

        #region IWorkspaceAware Implementation

        public Boolean IsDocked {
            get { return _isDocked; }
            set { this.UpdateProperty(ref _isDocked, value); }
        }

        public IObservable<Boolean> DockedChange {
            get { return this.WhenAnyValue(x => x.IsDocked); }
        }

        public Boolean IsFloating {
            get { return _isFloating; }
            set { this.UpdateProperty(ref _isFloating, value); }
        }

        public IObservable<Boolean> FloatingChange {
            get { return this.WhenAnyValue(x => x.IsFloating); }
        }

        #endregion

        public ITabItem GetOrAddTab(ITabItem tab) {
            ITabItem outputTab = null;

            _tabs.Edit(s => {
                // An existing tab with the same name wins and is returned, and the passed tab is
                // then not added.
                outputTab = s.Lookup(tab.Name).ValueOr(() => {
                    s.AddOrUpdate(tab);
                    return tab;
                });

                // Added on each call, including for an existing tab, and kept until this view
                // model is disposed.
                outputTab.WhenDisposed().Subscribe(_ => RemoveTab(outputTab)).DisposeWith(this);
            });

            return outputTab;
        }

        public void RemoveTab(ITabItem tab) {
            // Wrapping the removal in Edit sends it through the pipeline as one change set.
            _tabs.Edit(s => { s.RemoveKey(tab.Name); });
        }
    }
}
