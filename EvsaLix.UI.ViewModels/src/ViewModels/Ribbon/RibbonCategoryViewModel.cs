/*
 * Builds a ribbon category's page list from the ribbon's shared page source by keeping only pages
 * whose ParentCategory is this category, sorted by SortOrder and bound on the UI scheduler. From
 * the same filtered stream it derives HasVisiblePages, and combines it with IsVisible and
 * HideIfNoPagesAreVisible into ActualIsVisible. When the category becomes invisible, the selected
 * page is deselected. Disposal is reference counted through GetDisposable, and disposing the
 * category also disposes its pages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using EvsaLix.Extensions;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Themes;
using DynamicData;
using DynamicData.Aggregation;
using DynamicData.Binding;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels.Ribbon;

public class RibbonCategoryViewModel : RibbonPageItemViewModel, IRibbonCategory
{
    public const string DEFAULT_CATEGORY_NAME = "Default";
    private readonly ReadOnlyObservableCollection<RibbonPageViewModel> _pages;
    private string _caption;
    private Color _color;
    private bool _hideIfNoPagesAreVisible;
    private RefCountDisposable? _usageCounter;
    private readonly ReadOnlyProperty<bool> _hasVisiblePages;
    private Color _foreground;

    public RibbonCategoryViewModel(RibbonViewModel ribbonViewModel, string name) : base(ribbonViewModel, name)
    {
        Ribbon = ribbonViewModel;
        IsVisible = true;
        HideIfNoPagesAreVisible = true;
        Foreground = ThemeColors.DarkForegroundColor;

        // AutoRefresh on ParentCategory re-runs the filter when a page is moved to another
        // category, so pages join or leave this list without being re-added to the ribbon.
        var pagesSource = ribbonViewModel
                         .PagesSource
                         .Connect()
                         .AutoRefresh(p => p.ParentCategory)
                         .Filter(p => Equals(p.ParentCategory, this));

        // Sorting is refreshed when a page's SortOrder changes, and binding happens on the UI
        // scheduler because Pages is bound by views.
        pagesSource
               .AutoRefresh(p => p.SortOrder)
               .Sort(SortExpressionComparer<RibbonPageViewModel>.Ascending(c => c.SortOrder))
               .ObserveOnUIScheduler()
               .Bind(out _pages)
               .Subscribe()
               .DisposeWith(this);

        // ActualIsVisible is computed, so its change is raised by hand whenever a page arrives or
        // any page's own ActualIsVisible flips.
        pagesSource
               .OnItemAdded(_ => NotifyOfPropertyChange(nameof(ActualIsVisible)))
               .WhenPropertyChanged(p => p.ActualIsVisible)
               .Subscribe(_ => NotifyOfPropertyChange(nameof(ActualIsVisible)))
               .DisposeWith(this);

        // Counts only pages that are currently visible, refreshing as their ActualIsVisible
        // changes. For example, two pages with one hidden gives a count of 1, so the value is
        // true.
        _hasVisiblePages = pagesSource
                          .AutoRefresh(x => x.ActualIsVisible)
                          .Filter(p => p.ActualIsVisible)
                          .Count()
                          .Select(c => c > 0)
                          .AsReadOnlyProperty(this,
                                              nameof(HasVisiblePages))
                          .DisposeWith(this);
        
        // ActualIsVisible stores nothing, so these pairs connect each input it reads to its change
        // notification.
        AddPropertyUpdateNotificationPair(nameof(HasVisiblePages), nameof(IsVisible));
        AddPropertyUpdateNotificationPair(nameof(HideIfNoPagesAreVisible), nameof(IsVisible));
        AddPropertyUpdateNotificationPair(nameof(IsVisible), nameof(ActualIsVisible));

        // Either flag turning false deselects the selected page, so a hidden category never keeps
        // a selected page.
        this.WhenAnyValue(x => x.ActualIsVisible)
            .Merge(this.WhenAnyValue(x => x.IsVisible))
            .Subscribe(visible =>
            {
                if (visible is false)
                {
                    _pages.FirstOrDefault(p => p.IsSelected)?.DeselectPage();
                }
            })
            .DisposeWith(this);

        // ToList takes a snapshot so the loop does not enumerate the bound collection while pages
        // are being disposed.
        Disposable.Create(() => _pages.ToList().ForEach(p=>p.TryDispose())).DisposeWith(this);
    }

    public ReadOnlyObservableCollection<RibbonPageViewModel> Pages => _pages;
    IReadOnlyList<IRibbonPage> IRibbonCategory.Pages => Pages;

    IRibbon IRibbonCategory.Ribbon => Ribbon;

    public RibbonViewModel Ribbon { get; }

    public Color Color { get => _color; set => UpdateProperty(ref _color, value); }

    public Color Foreground { get => _foreground; set => UpdateProperty(ref _foreground, value); }

    public bool HideIfNoPagesAreVisible { get => _hideIfNoPagesAreVisible; set => UpdateProperty(ref _hideIfNoPagesAreVisible, value); }
    public bool HasVisiblePages => _hasVisiblePages.Value;

    /// <summary>
    /// For example, with IsVisible true and HideIfNoPagesAreVisible true, a category with no
    /// visible pages is hidden; setting HideIfNoPagesAreVisible to false shows it.
    /// </summary>
    public bool ActualIsVisible => IsVisible && (!HideIfNoPagesAreVisible || HasVisiblePages);

    public string Caption { get => _caption; set => UpdateProperty(ref _caption, value); }

    public IDisposable GetDisposable()
    {
        // Creates the counter at most once without a lock. CompareExchange returns null when this
        // thread installed its counter, and then _usageCounter is read back. If another thread won
        // the race, its counter is returned and the new one is discarded.
        var existing = Volatile.Read(ref _usageCounter) ?? Interlocked.CompareExchange(ref _usageCounter, new RefCountDisposable(Disposable.Create(((IDisposable)this).Dispose)), null) ?? _usageCounter;

        return existing.GetDisposable();
    }

    /// <summary>
    /// A page that is not a RibbonPageViewModel becomes null through the as cast.
    /// </summary>
    IRibbonPage IRibbonCategory.GetOrAddPage(IRibbonPage page) => GetOrAddPage(page as RibbonPageViewModel);

    public RibbonPageViewModel GetOrAddPage(RibbonPageViewModel page)
    {
        // The ribbon owns the page source; passing this category assigns the page to it.
        return Ribbon.GetOrAddPage(page, this);
    }

    void IRibbonCategory.RemovePage(IRibbonPage page) => RemovePage(page as RibbonPageViewModel);
    
    public void RemovePage(RibbonPageViewModel page)
    {
        Ribbon.RemovePage(page);
    }

    protected override ValueTask DisposeAsync(bool disposing)
    {
        // While handles from GetDisposable remain, disposing the counter does not report it as
        // disposed, so this returns early and skips base disposal.
        if (_usageCounter is { IsDisposed: false })
        {
            _usageCounter.Dispose();

            if (_usageCounter.IsDisposed == false)
            {
                return default;
            }
        }

        return base.DisposeAsync(disposing);
    }
}
