/*
 * Holds backstage entries in a cache keyed by Name and projects it into two collections sorted
 * ascending by SortOrder and updated on the UI scheduler: all items, and tab items only. Entries
 * join through GetOrAddItem, which returns an existing entry of the same name. They leave through
 * RemoveItem, or when they are disposed. The selected tab is tracked as an index into the tab-only
 * collection, and SelectedTab is derived from that index.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using DynamicData;
using DynamicData.Binding;
using DynamicData.Kernel;
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon.Backstage;

namespace EvsaLix.UI.ViewModels.Backstage;

public class BackstageViewModel : ViewModelBase, IBackstage
{
    /// <summary>
    /// Keyed by item Name and disposed together with this view model.
    /// </summary>
    private readonly SourceCache<IBackstageItem, string> _itemCache;
    private readonly ReadOnlyObservableCollection<IBackstageTabItem> _tabItems;
    private readonly ReadOnlyObservableCollection<IBackstageItem> _sortedItems;
    private bool _isEnabled;
    private bool _isOpen;
    /// <summary>
    /// Index into the tab-only collection, not Items; out-of-range values such as -1, or 2 when
    /// there are two tabs, make SelectedTab null.
    /// </summary>
    private int _selectedTabIndex;

    public BackstageViewModel()
    {
        _itemCache = new SourceCache<IBackstageItem, string>(i => i.Name)
            .DisposeWith(this);

        // Activate secondary caching
        ItemsSource = _itemCache.AsObservableCache();

        //Initialize some sorted observable collections from this cache so bindings are consistent across the lifetime 
        //of the instance (also ensures view bindings aren’t null at initialization)
        _ = ItemsSource.Connect()
            .AutoRefresh(x => x.SortOrder)
            .Sort(SortExpressionComparer<IBackstageItem>.Ascending(c => c.SortOrder))
            .ObserveOnUIScheduler()
            .Bind(out _sortedItems)
            .DisposeMany()
            .Subscribe()
            .DisposeWith(this);

        // Keeps only IBackstageTabItem entries, so separators drop out: items [Tab A, Separator,
        // Tab B] become tabs [A, B], and index 1 selects Tab B.
        _ = ItemsSource.Connect()
            .Filter(item => item is IBackstageTabItem)
            .Transform(item => item as IBackstageTabItem)
            .AutoRefresh(x => x.SortOrder)
            .Sort(SortExpressionComparer<IBackstageTabItem>.Ascending(c => c.SortOrder))
            .ObserveOnUIScheduler()
            .Bind(out _tabItems)
            .DisposeMany()
            .Subscribe()
            .DisposeWith(this);

        IsEnabled = true;
    }

    /// <inheritdoc cref="IBackstage.IsEnabled"/>
    public bool IsEnabled
    {
        get => _isEnabled;
        set => this.UpdateProperty(ref _isEnabled, value);
    }

    /// <inheritdoc cref="IBackstage.IsOpen"/>
    public bool IsOpen
    {
        get => _isOpen;
        set => this.UpdateProperty(ref _isOpen, value);
    }

    /// <inheritdoc cref="IBackstage.ItemsSource"/>
    public IObservableCache<IBackstageItem,string> ItemsSource { get; }

    /// <inheritdoc cref="IBackstage.Items"/>
    public ReadOnlyObservableCollection<IBackstageItem> Items => _sortedItems;

    /// <inheritdoc cref="IBackstage.SelectedTab" />
    public IBackstageItem SelectedTab =>
        _selectedTabIndex >= 0 && _selectedTabIndex < _tabItems.Count ? _tabItems[_selectedTabIndex] : null;

    /// <inheritdoc cref="IBackstage.SelectedTabIndex" />
    public int SelectedTabIndex
    {
        get => _selectedTabIndex;
        set
        {
            this.UpdateProperty(ref _selectedTabIndex, value);
            // SelectedTab is computed, so its change is raised by hand after the index changes so
            // that bindings read it again.
            this.NotifyOfPropertyChange(nameof(SelectedTab));
        }
    }

    /// <inheritdoc cref="IBackstage.GetOrAddItem{T}" />
    public T GetOrAddItem<T>(T item) where T : class, IBackstageItem
    {
        T outputItem = default!;
        _itemCache.Edit(s =>
        {
            // If an entry with this name already exists, it is returned instead of the argument.
            // When that entry is not a T, the as cast yields null and the method throws
            // ArgumentException below.
            outputItem = (s.Lookup(item.Name).ValueOr(() =>
            {
                s.AddOrUpdate(item);
                return item;
            }) as T)!;

            // Register a callback to remove this item when it is disposed.
            outputItem
                .WhenDisposed()
                .Subscribe(_ => RemoveItem(item))
                .DisposeWith(this);
        });

        return outputItem
            ?? throw new ArgumentException(
                $"An item with the specified key has already been added and does not match the type of the " +
                $"input item");
    }

    /// <inheritdoc cref="IBackstage.RemoveItem" />
    public void RemoveItem(IBackstageItem item)
    {
        // Removes whichever entry holds this name, even if it is a different instance.
        _itemCache.Edit(s => s.RemoveKey(item.Name));
    }
}
