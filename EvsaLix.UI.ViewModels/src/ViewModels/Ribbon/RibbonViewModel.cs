using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using DynamicData;
using DynamicData.Binding;
using DynamicData.Kernel;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon;
using EvsaLix.Extensions;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.ViewModels.Ribbon {
    /// <summary>
    ///     View model to hold a collection of <see cref="IRibbonCategory" />, <see cref="IRibbonPage" />,
    ///     and <see cref="IRibbonItem" />
    /// </summary>
    public class RibbonViewModel : ViewModelBase, IRibbon {
        private readonly SourceCache<RibbonCategoryViewModel, string> _categoriesSource;
        private readonly RibbonCategoryViewModel _defaultCategory;
        private readonly SourceCache<IRibbonStatusItem, string> _leftStatusItemsSource;
        private readonly SourceCache<IRibbonItem, string> _pageHeaderItemsSource;
        private readonly SourceCache<IRibbonItem, string> _quickAccessItemsSource;
        private readonly SourceCache<IRibbonStatusItem, string> _rightStatusItemsSource;
        private readonly ReadOnlyObservableCollection<IRibbonCategory> _sortedCategories;
        private readonly ReadOnlyObservableCollection<IRibbonStatusItem> _sortedLeftStatusItems;
        private readonly ReadOnlyObservableCollection<IRibbonItem> _sortedPageHeaderLinks;
        private readonly ReadOnlyObservableCollection<IRibbonPage> _sortedPages;
        private readonly ReadOnlyObservableCollection<IRibbonItem> _sortedQuickAccessItems;
        private readonly ReadOnlyObservableCollection<IRibbonStatusItem> _sortedRightStatusItems;
        private bool _hideHeaderItems;
        private bool _hideQuickAccessItems;
        private IRibbonPage _selectedPage;
        private readonly SourceCache<RibbonPageViewModel, string> _pageCache;

        /// <summary>
        ///     Initializes a new instance of the <see cref="RibbonViewModel" /> class
        /// </summary>
        public RibbonViewModel() {
            _categoriesSource = new SourceCache<RibbonCategoryViewModel, string>(GetCategoryKey).DisposeWith(this);

            _pageCache = new SourceCache<RibbonPageViewModel, string>(GetPageKey).DisposeWith(this);
            PagesSource = _pageCache.AsObservableCache();

            // AutoRefresh re-sorts when an item's SortOrder changes after it was added. Binding
            // happens on the UI scheduler, so the bound collections change only on the UI thread
            // and may lag just behind the source cache.
            _categoriesSource.Connect()
                .AutoRefresh(x => x.SortOrder)
                .Sort(SortExpressionComparer<IRibbonCategory>.Ascending(x => x.SortOrder))
                .Transform(x => (IRibbonCategory) x)
                .ObserveOnUIScheduler()
                .Bind(out _sortedCategories)
                .Subscribe().DisposeWith(this);

            // DisposeMany disposes pages when they leave the cache, including removal through
            // RemovePage, and also when this pipeline is disposed.
            PagesSource.Connect()
                .AutoRefresh(x => x.SortOrder)
                .Sort(SortExpressionComparer<IRibbonPage>.Ascending(x => x.SortOrder))
                .Transform(x => (IRibbonPage) x)
                .ObserveOnUIScheduler()
                .Bind(out _sortedPages)
                .DisposeMany()
                .Subscribe()
                .DisposeWith(this);

            // Header, status and quick-access items are keyed by Name only, so adding a second
            // item with the same name replaces the first.
            _pageHeaderItemsSource = new SourceCache<IRibbonItem, string>(i => i.Name).DisposeWith(this);
            _pageHeaderItemsSource.Connect()
                .AutoRefresh(x => x.SortOrder)
                .Sort(SortExpressionComparer<IRibbonItem>.Ascending(c => c.SortOrder))
                .ObserveOnUIScheduler()
                .Bind(out _sortedPageHeaderLinks)
                .Subscribe().DisposeWith(this);

            _leftStatusItemsSource = new SourceCache<IRibbonStatusItem, string>(i => i.Name).DisposeWith(this);
            _leftStatusItemsSource.Connect()
                .AutoRefresh(x => x.SortOrder)
                .Sort(SortExpressionComparer<IRibbonStatusItem>.Ascending(c => c.SortOrder))
                .ObserveOnUIScheduler()
                .Bind(out _sortedLeftStatusItems)
                .Subscribe().DisposeWith(this);

            _rightStatusItemsSource = new SourceCache<IRibbonStatusItem, string>(i => i.Name).DisposeWith(this);
            _rightStatusItemsSource.Connect()
                .AutoRefresh(x => x.SortOrder)
                .Sort(SortExpressionComparer<IRibbonStatusItem>.Ascending(c => c.SortOrder))
                .ObserveOnUIScheduler()
                .Bind(out _sortedRightStatusItems)
                .Subscribe().DisposeWith(this);

            _quickAccessItemsSource = new SourceCache<IRibbonItem, string>(i => i.Name).DisposeWith(this);
            _quickAccessItemsSource.Connect()
                .AutoRefresh(x => x.SortOrder)
                .Sort(SortExpressionComparer<IRibbonItem>.Ascending(c => c.SortOrder))
                .ObserveOnUIScheduler()
                .Bind(out _sortedQuickAccessItems)
                .Subscribe().DisposeWith(this);

            // The default category is created last, after all pipelines are connected, so it flows
            // through the sorted category binding. It is added directly, not through
            // GetOrAddCategory, so its sort order is not bumped and no disposal hook is attached.
            _defaultCategory = new RibbonCategoryViewModel(this, "Default");
            _categoriesSource.AddOrUpdate(_defaultCategory);
        }

        /// <summary>
        ///     Source for the page viewmodels
        /// </summary>
        public IObservableCache<RibbonPageViewModel, string> PagesSource { get; }

        /// <inheritdoc />
        public bool HideHeaderItems {
            get => _hideHeaderItems;
            set {
                if (_hideHeaderItems != value) {
                    _hideHeaderItems = value;
                    // The notification is raised for the collection property, because the getter
                    // returns null while the items are hidden.
                    NotifyOfPropertyChange(nameof(PageHeaderItems));
                }
            }
        }

        /// <inheritdoc />
        public bool HideQuickAccessItems {
            get => _hideQuickAccessItems;
            set {
                if (_hideQuickAccessItems != value) {
                    _hideQuickAccessItems = value;
                    NotifyOfPropertyChange(nameof(QuickAccessItems));
                }
            }
        }

        /// <inheritdoc />
        public ReadOnlyObservableCollection<IRibbonCategory> Categories => _sortedCategories;

        /// <inheritdoc />
        public ReadOnlyObservableCollection<IRibbonPage> Pages => _sortedPages;

        /// <inheritdoc />
        public ReadOnlyObservableCollection<IRibbonStatusItem> LeftStatusItems => _sortedLeftStatusItems;

        /// <inheritdoc />
        public ReadOnlyObservableCollection<IRibbonItem> PageHeaderItems => !_hideHeaderItems ? _sortedPageHeaderLinks : null;

        /// <inheritdoc />
        public ReadOnlyObservableCollection<IRibbonStatusItem> RightStatusItems => _sortedRightStatusItems;

        /// <inheritdoc />
        public ReadOnlyObservableCollection<IRibbonItem> QuickAccessItems => !_hideQuickAccessItems ? _sortedQuickAccessItems : null;

        /// <inheritdoc />
        public IRibbonPage SelectedPage {
            get => _selectedPage;
            // Assigning null never clears the selection outright; it falls back to the default
            // page, and only stays null when no visible page is found.
            set => UpdateProperty(ref _selectedPage, value ?? FindDefaultPageToSelect());
        }

        /// <inheritdoc />
        public void AddHeaderItem(IRibbonItem item) {
            if (item == null) throw new ArgumentNullException(nameof(item));
            _pageHeaderItemsSource.Edit(s => s.AddOrUpdate(item));
        }

        /// <inheritdoc />
        public void AddQuickAccessItem(IRibbonItem item) {
            if (item == null) throw new ArgumentNullException(nameof(item));
            _quickAccessItemsSource.Edit(s => s.AddOrUpdate(item));
        }

        /// <inheritdoc />
        public void AddStatusItem(IRibbonStatusItem item) {
            if (item == null) throw new ArgumentNullException(nameof(item));
            // Each status item goes into the list for its side; any other side value is rejected.
            switch (item.Side) {
                case RibbonStatusSide.Left:
                    _leftStatusItemsSource.Edit(s => s.AddOrUpdate(item));
                    break;
                case RibbonStatusSide.Right:
                    _rightStatusItemsSource.Edit(s => s.AddOrUpdate(item));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(item));
            }
        }

        /// <inheritdoc />
        IRibbonCategory IRibbon.GetOrAddCategory(IRibbonCategory category) {
            // A category of another implementing type becomes null after the cast.
            return GetOrAddCategory(category as RibbonCategoryViewModel);
        }

        /// <summary>
        ///     Gets or adds a ribbon category.  If the category already exists with the same name then the existing category
        ///     will be returned, otherwise the new category will be added and returned back.
        /// </summary>
        /// <param name="category">the category</param>
        /// <returns>the actual category that was added or already existed</returns>
        public RibbonCategoryViewModel GetOrAddCategory(RibbonCategoryViewModel category) {
            RibbonCategoryViewModel outputCategory = null;
            _categoriesSource.Edit(s => {
                // Returns the category already stored under this name; only when none exists is
                // the given one stored, so the caller must use the returned instance rather than
                // the one passed in.
                outputCategory = s.Lookup(GetCategoryKey(category)).ValueOr(() => {
                    // Bumps the sort order of a newly added category only, before it enters the
                    // cache; an existing category keeps its order.
                    category.SortOrder += 1;
                    s.AddOrUpdate(category);

                    // Ties removal to the category's own disposal, and the subscription is
                    // disposed with the ribbon, so a category outliving the ribbon is not removed
                    // from a disposed cache.
                    ((INotifyDisposed)category).WhenDisposed()
                        .Subscribe(_ => { RemoveCategory(category); })
                        .DisposeWith(this);

                    return category;
                });
            });
            return outputCategory;
        }

        /// <inheritdoc />
        IRibbonPage IRibbon.GetOrAddPage(IRibbonPage page, IRibbonCategory category) {
            return GetOrAddPage(page as RibbonPageViewModel, category as RibbonCategoryViewModel);
        }

        /// <summary>
        ///     Gets or adds a ribbon page under the provided category.  If the category is null or the category is not from
        ///     this ribbon it will automatically be added to the
        ///     default ribbon category.  If the page already exists with the same name then the existing page will be returned,
        ///     otherwise the new page will be added and returned back.
        /// </summary>
        /// <param name="page">the page</param>
        /// <param name="category">the category</param>
        /// <returns>the actual page that was added or already existed</returns>
        public RibbonPageViewModel GetOrAddPage(RibbonPageViewModel page, RibbonCategoryViewModel category = null) {
            RibbonPageViewModel outputPage = null;
            // The parent is assigned before the key is computed, because the page key includes the
            // category name; a null category falls back to the default category.
            page.ParentCategory = category ?? _defaultCategory;

            _pageCache.Edit(s => {
                // The key is "CategoryName:PageName", so pages of the same name in different
                // categories are kept apart, while a second page of the same name in the same
                // category returns the first one.
                outputPage = s.Lookup(GetPageKey(page)).ValueOr(() => {
                    s.AddOrUpdate(page);
                    // Disposing the page removes it from the cache, which also deselects it.
                    ((INotifyDisposed)page).WhenDisposed()
                        .Subscribe(_ => { RemovePage(page); })
                        .DisposeWith(this);

                    return page;
                });
            });

            return outputPage;
        }

        internal void RemoveCategory(RibbonCategoryViewModel category) {
            // Checks before editing, so removing an unknown category leaves the cache untouched.
            if (_categoriesSource.Lookup(GetCategoryKey(category)) == null) return;
            _categoriesSource.Edit(s => s.RemoveKey(GetCategoryKey(category)));
        }

        internal void RemoveItem(IRibbonItem item) {
            if (item == null) throw new ArgumentNullException(nameof(item));
            // Removes the name from both header and quick-access items, so an unrelated item
            // sharing the name in either list is removed too.
            _quickAccessItemsSource.Edit(s => s.RemoveKey(item.Name));
            _pageHeaderItemsSource.Edit(s => s.RemoveKey(item.Name));
            if (item is IRibbonStatusItem statusItem) {
                RemoveStatusItem(statusItem);
            }
        }

        internal void RemovePage(RibbonPageViewModel page) {
            // Returns early if the page is no longer present, for example when its disposal fires
            // after the page was already removed.
            if (_pageCache.Lookup(GetPageKey(page)) == null) return;
            _pageCache.Edit(s => {
                s.RemoveKey(GetPageKey(page));
                // Deselection happens inside the same edit as the removal.
                page.DeselectPage();
            });
        }

        internal void RemovePageItem(IRibbonPageItem item) {
            if (item is RibbonPageViewModel pageViewModel) {
                RemovePage(pageViewModel);
            } else if (item is RibbonCategoryViewModel categoryViewModel) {
                RemoveCategory(categoryViewModel);
            }
        }
        
        /// <summary>
        /// Search order: a visible default page in the default category, then a visible default
        /// page in a visible other category, then any visible page in the default category, then
        /// any visible page in a visible other category. The pages are scanned in their sorted
        /// order, so the lowest sort order wins within each step.
        /// </summary>
        private IRibbonPage FindDefaultPageToSelect() {
            var found =
                _sortedPages.FirstOrDefault(p => IsInDefaultCategory(p) && p.IsVisible && p.IsDefault);
            // For pages outside the default category, the parent category must be visible as well.
            found ??= _sortedPages.FirstOrDefault(p =>
                !IsInDefaultCategory(p) && p.ParentCategory.IsVisible && p.IsVisible && p.IsDefault);
            found ??= _sortedPages.FirstOrDefault(p => IsInDefaultCategory(p) && p.IsVisible);
            found ??= _sortedPages.FirstOrDefault(p => !IsInDefaultCategory(p) && p.ParentCategory.IsVisible && p.IsVisible);

            return found;
        }

        private static string GetCategoryKey(RibbonCategoryViewModel category) {
            return category.Name;
        }

        private string GetPageKey(RibbonPageViewModel page) {
            // A page without a parent category gets the same key as one in the default category.
            return $"{page.ParentCategory?.Name ?? _defaultCategory.Name}:{page.Name}";
        }

        /// <summary>
        /// Returns true if the target page is in the root <see cref="RibbonViewModel"/>. 
        /// There is a difference between page in default category and page not being in any category at all. 
        /// Both are stored in the <see cref="RibbonViewModel"/> but having a category is preferred.
        /// </summary>
        private bool IsInDefaultCategory(IRibbonPage page) {
            return IsInDefaultCategory(page as RibbonPageViewModel);
        }
        
        /// <summary>
        /// Returns true if the target page is in the root <see cref="RibbonViewModel"/>. 
        /// There is a difference between page in default category and page not being in any category at all. 
        /// Both are stored in the <see cref="RibbonViewModel"/> but having a category is preferred.
        /// </summary>
        private bool IsInDefaultCategory(RibbonPageViewModel page) {
            // Compares by reference, so a different category that happens to be named "Default"
            // does not count as the default category.
            return page != null && ReferenceEquals(page.ParentCategory, _defaultCategory);
        }

        private void RemoveStatusItem(IRibbonStatusItem item) {
            if (item == null) throw new ArgumentNullException(nameof(item));
            // The removal uses the item's current side, so the item is only removed from the list
            // matching its Side now.
            switch (item.Side) {
                case RibbonStatusSide.Left:
                    _leftStatusItemsSource.Edit(s => s.RemoveKey(item.Name));
                    break;
                case RibbonStatusSide.Right:
                    _rightStatusItemsSource.Edit(s => s.RemoveKey(item.Name));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(item));
            }
        }
    }
}
