/*
 * Keeps a backstage tab's view groups in a cache keyed by Name and exposes them as a list sorted
 * ascending by each group's SortOrder, re-sorted whenever that value changes. GetOrAddGroup
 * returns the group already stored under a name rather than adding a second one. Added groups get
 * this tab as parent, removed groups have it cleared, and a group is taken out again when it is
 * disposed. The pipeline is tied to this view model's lifetime through DisposeWith.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using DynamicData;
using DynamicData.Binding;
using DynamicData.Kernel;
using EvsaLix.Extensions;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.ViewModels.Backstage;

public class BackstageGroupedTabItemViewModel : BackstageItemViewModel, IBackstageGroupedTabItem
{
    /// <summary>
    /// Keyed by group Name, so the tab holds at most one group per name.
    /// </summary>
    private readonly SourceCache<IViewGroup, string> _groups;
    private readonly ReadOnlyObservableCollection<IViewGroup> _sortedGroups;
    private bool _isSelected;

    public BackstageGroupedTabItemViewModel(string name) : base(name)
    {
        // Initialize the group collection and set up bindings
        _groups = new SourceCache<IViewGroup, string>(i => i.Name);
        // AutoRefresh re-sorts when a group's SortOrder changes, binding happens on the UI
        // scheduler so Groups changes there, and DisposeMany disposes groups as they leave the
        // pipeline.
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

    /// <inheritdoc cref="IBackstageGroupedTabItem.Groups"/>
    public IReadOnlyList<IViewGroup> Groups => _sortedGroups;

    /// <inheritdoc cref="IBackstageGroupedTabItem.IsSelected"/>
    public bool IsSelected
    {
        get => _isSelected;
        set => this.UpdateProperty(ref _isSelected, value);
    }

    /// <inheritdoc cref="IBackstageGroupedTabItem.GetOrAddGroup"/>
    public IViewGroup GetOrAddGroup(IViewGroup item)
    {
        IViewGroup outputGroup = null!;
        _groups.Edit(s =>
        {
            // The lookup runs inside the edit, so the argument is added only on a miss; passing a
            // new "Recent" group when one already exists returns the stored instance and ignores
            // the argument.
            outputGroup = s.Lookup(item.Name).ValueOr(() =>
            {
                s.AddOrUpdate(item);
                return item;
            });

            // Register a callback to remove this group when it is disposed.
            outputGroup
                .WhenDisposed()
                .Subscribe(_ => RemoveGroup(outputGroup))
                .DisposeWith(this);
        });

        return outputGroup;
    }

    /// <inheritdoc cref="IBackstageGroupedTabItem.RemoveGroup"/>
    public void RemoveGroup(IViewGroup item)
    {
        // Removal goes by name, so a different instance with the same name still removes the
        // stored group.
        if (_groups.Lookup(item.Name) == Optional.None<IViewGroup>()) return;
        _groups.RemoveKey(item.Name);
    }

    /// <inheritdoc cref="IBackstageTabItem.SelectTab"/>
    public void SelectTab()
    {
        IsSelected = true;
    }
}
