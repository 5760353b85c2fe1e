/*
 * Keeps a tab's set of view groups, unique by name, and exposes them sorted by ascending
 * SortOrder. Groups enter through GetOrAddGroup into a keyed cache. A reactive pipeline then
 * re-sorts on SortOrder changes, sets or clears each group's parent, marshals updates to the UI
 * scheduler and mirrors them into the read-only Groups list. A disposed group removes itself
 * through its WhenDisposed subscription, and everything subscribed here ends when this view model
 * is disposed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.Templating;
using EvsaLix.UI.Views;

using DynamicData;
using DynamicData.Binding;
using DynamicData.Kernel;

using ReactiveUI;

namespace EvsaLix.UI.ViewModels {
    public class GroupedTabItemViewModel : IdentifiableViewModel, IGroupedTabItem {
        private readonly SourceCache<IViewGroup, String> _groups;
        private readonly ReadOnlyObservableCollection<IViewGroup> _sortedGroups;
        private Boolean _isEnabled;
        private Boolean _isSelected;
        private Boolean _isVisible;
        private SortOrder _sortOrder;
        private IDataTemplateProvider _uiTemplate;
        private String _caption;

        public GroupedTabItemViewModel(String name)
            : base(name) {
            _groups = new SourceCache<IViewGroup, String>(i => i.Name);

            // AutoRefresh is what makes a group's later SortOrder change move it in the list, and
            // DisposeMany disposes groups as they leave the cache. Because of the scheduler hop,
            // Groups can lag an edit that has just finished.
            _groups.Connect()
                   .AutoRefresh(x => x.SortOrder)
                   .Sort(SortExpressionComparer<IViewGroup>.Ascending(x => x.SortOrder))
                   .OnItemAdded(g => g.TrySetParent(this))
                   .OnItemRemoved(g => g.TrySetParent(null))
                   .ObserveOnUIScheduler()
                   .Bind(out _sortedGroups)
                   .DisposeMany()
                   .Subscribe()
                   .DisposeWith(this);
        }

        public String Caption {
            get { return _caption; }
            set { this.UpdateProperty(ref _caption, value); }
        }

        public IReadOnlyList<IViewGroup> Groups {
            get { return _sortedGroups; }
        }

        public Boolean IsSelected {
            get { return _isSelected; }
            set { this.UpdateProperty(ref _isSelected, value); }
        }

        public SortOrder SortOrder {
            get { return _sortOrder; }
            set { this.UpdateProperty(ref _sortOrder, value); }
        }

        public IViewGroup GetOrAddGroup(IViewGroup item) {
            IViewGroup outputGroup = null;

            _groups.Edit(s => {
                // If a group with this name already exists, that group is returned and the passed
                // item is discarded, not swapped in.
                outputGroup = s.Lookup(item.Name).ValueOr(() => {
                    s.AddOrUpdate(item);
                    return item;
                });

                // Runs on every call, including one that found an existing group, so repeated
                // calls for the same name each add another subscription.
                outputGroup.WhenDisposed().Subscribe(_ => RemoveGroup(outputGroup)).DisposeWith(this);
            });

            return outputGroup;
        }

        public void RemoveGroup(IViewGroup item) {
            // The presence check makes removing an absent name a no-op, which also covers a
            // disposal-triggered removal of a group that was already taken out.
            if (_groups.Lookup(item.Name) == Optional<IViewGroup>.None) {
                return;
            }

            _groups.RemoveKey(item.Name);
        }

        public void SelectTab() {
            IsSelected = true;
        }

        #region IEnablable Implementation

        public Boolean IsEnabled {
            get { return _isEnabled; }
            set { this.UpdateProperty(ref _isEnabled, value); }
        }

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

        public IDataTemplateProvider UITemplate {
            get { return _uiTemplate; }
            set { this.UpdateProperty(ref _uiTemplate, value); }
        }
    }
}
