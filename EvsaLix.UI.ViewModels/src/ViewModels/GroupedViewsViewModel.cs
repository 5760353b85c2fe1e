/*
 * Keeps a set of view groups keyed by name and exposes them to the UI sorted by their sort order,
 * with flags for enabled, visible, docked and floating state. The constructor builds one
 * DynamicData pipeline over the keyed cache: it re-sorts when a group's sort order changes,
 * attaches this object as parent when a group is added, detaches it when a group is removed, and
 * binds the sorted result to the list behind Groups. GetOrAddGroup and RemoveGroup edit the cache,
 * and the pipeline carries each change through to Groups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using EvsaLix.Extensions;
using EvsaLix.UI.Docking;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.Views;
using DynamicData;
using DynamicData.Binding;
using DynamicData.Kernel;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels
{
    public class GroupedViewsViewModel : ViewModelBase, IVisibleAware, IEnablable, IWorkspaceAware, IGroupedView
    {
        /// <summary>
        /// Keyed by IViewGroup.Name, so adding a group with a name already present replaces that
        /// entry.
        /// </summary>
        private readonly SourceCache<IViewGroup, string> _groups;
        private readonly ReadOnlyObservableCollection<IViewGroup> _sortedGroups;
        private bool _isDocked;
        private bool _isEnabled;
        private bool _isFloating;
        private bool _isVisible;

        public GroupedViewsViewModel()
        {
            _groups = new SourceCache<IViewGroup, string>(i => i.Name);

            _groups.Connect()
                .AutoRefresh(x => x.SortOrder)
                .Sort(SortExpressionComparer<IViewGroup>.Ascending(c => c.SortOrder))
                .OnItemAdded(g => g.TrySetParent(this))
                .OnItemRemoved(g => g.TrySetParent(null))
                .ObserveOnUIScheduler()
                .Bind(out _sortedGroups)
                .DisposeMany()
                .Subscribe()
                .DisposeWith(this);
        }

        public IReadOnlyList<IViewGroup> Groups => _sortedGroups;

        public bool IsEnabled
        {
            get => _isEnabled;
            set => UpdateProperty(ref _isEnabled, value);
        }

        /// <summary>
        /// WhenAnyValue emits the current value on subscription and then each later change.
        /// </summary>
        public IObservable<bool> EnableChange => this.WhenAnyValue(x => x.IsEnabled);

        public bool IsVisible
        {
            get => _isVisible;
            set => UpdateProperty(ref _isVisible, value);
        }

        public IObservable<bool> VisibleChange => this.WhenAnyValue(x => x.IsVisible);

        public bool IsDocked
        {
            get => _isDocked;
            set => UpdateProperty(ref _isDocked, value);
        }

        public IObservable<bool> DockedChange => this.WhenAnyValue(x => x.IsDocked);

        public bool IsFloating
        {
            get => _isFloating;
            set => UpdateProperty(ref _isFloating, value);
        }

        public IObservable<bool> FloatingChange => this.WhenAnyValue(x => x.IsFloating);

        /// <summary>
        /// Returns the group already stored under item.Name if there is one, otherwise adds item
        /// and returns it, so callers should use the returned group rather than their argument.
        /// </summary>
        public IViewGroup? GetOrAddGroup(IViewGroup item)
        {
            IViewGroup? outputGroup = null;

            _groups.Edit(s =>
            {
                outputGroup = s.Lookup(item.Name)
                    .ValueOr(() =>
                    {
                        s.AddOrUpdate(item);
                        return item;
                    });

                // Disposing the group removes it from the cache, so it also leaves Groups.
                outputGroup.WhenDisposed()
                    .Subscribe(_ => RemoveGroup(outputGroup))
                    .DisposeWith(this);
            });

            return outputGroup;
        }

        public void RemoveGroup(IViewGroup item)
        {
            if (_groups.Lookup(item.Name) == null)
            {
                return;
            }

            _groups.RemoveKey(item.Name);
        }
    }
}
