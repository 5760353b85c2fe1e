// Stands in for DevExpress (DevExpress.Xpf.Ribbon, .Ribbon.Internal): compile-level replacement,
// called members only (the *Source and *Template properties are what the shell's XAML sets).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Ribbon
{
    public class RibbonPopupMenuShowingEventArgs : CancelEventArgs
    {
    }

    public class RibbonPropertyChangedEventArgs : EventArgs
    {
    }

    public class RibbonControl : Control
    {
        public static readonly DependencyProperty SelectedPageProperty = DependencyProperty.Register(nameof(SelectedPage), typeof(RibbonPage), typeof(RibbonControl), new PropertyMetadata(null));

        /// <summary>
        /// The application menu (the backstage) is a logical child, so it shares the ribbon's
        /// DataContext.
        /// </summary>
        public static readonly DependencyProperty ApplicationMenuProperty = DependencyProperty.Register(nameof(ApplicationMenu), typeof(object), typeof(RibbonControl),
            new PropertyMetadata(null, (d, e) =>
            {
                ((RibbonControl)d).RemoveLogicalChild(e.OldValue);
                ((RibbonControl)d).AddLogicalChild(e.NewValue);
            }));

        /// <summary>
        /// This stub only stores CategoriesSource and CategoryTemplateSelector. DevExpress
        /// generates ribbon categories from the source with the selector, but here Categories stays
        /// empty unless items are added to it directly.
        /// </summary>
        public static readonly DependencyProperty CategoriesSourceProperty = DependencyProperty.Register(nameof(CategoriesSource), typeof(IEnumerable), typeof(RibbonControl), new PropertyMetadata(null));

        public static readonly DependencyProperty CategoryTemplateSelectorProperty = DependencyProperty.Register(nameof(CategoryTemplateSelector), typeof(DataTemplateSelector), typeof(RibbonControl), new PropertyMetadata(null));

        /// <summary>
        /// This stub never raises PopupMenuShowing, whereas DevExpress raises it before a ribbon
        /// popup menu opens.
        /// </summary>
        public event EventHandler<RibbonPopupMenuShowingEventArgs> PopupMenuShowing;

        public ObservableCollection<RibbonPageCategoryBase> Categories { get; } = new ObservableCollection<RibbonPageCategoryBase>();

        public RibbonPage SelectedPage
        {
            get => (RibbonPage)GetValue(SelectedPageProperty);
            set => SetValue(SelectedPageProperty, value);
        }

        public object ApplicationMenu
        {
            get => GetValue(ApplicationMenuProperty);
            set => SetValue(ApplicationMenuProperty, value);
        }

        public IEnumerable CategoriesSource
        {
            get => (IEnumerable)GetValue(CategoriesSourceProperty);
            set => SetValue(CategoriesSourceProperty, value);
        }

        public DataTemplateSelector CategoryTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(CategoryTemplateSelectorProperty);
            set => SetValue(CategoryTemplateSelectorProperty, value);
        }
    }

    public abstract class RibbonPageCategoryBase : FrameworkContentElement
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(object), typeof(RibbonPageCategoryBase), new PropertyMetadata(null));

        /// <summary>
        /// This stub only stores PagesSource and PageTemplate and builds no pages from them, unlike
        /// DevExpress. Only pages added to Pages directly exist, and only those get this category
        /// as their PageCategory.
        /// </summary>
        public static readonly DependencyProperty PagesSourceProperty = DependencyProperty.Register(nameof(PagesSource), typeof(IEnumerable), typeof(RibbonPageCategoryBase), new PropertyMetadata(null));

        public static readonly DependencyProperty PageTemplateProperty = DependencyProperty.Register(nameof(PageTemplate), typeof(DataTemplate), typeof(RibbonPageCategoryBase), new PropertyMetadata(null));

        /// <summary>
        /// A page added to Pages gets this category as its PageCategory.
        /// </summary>
        protected RibbonPageCategoryBase()
        {
            Pages.CollectionChanged += (sender, e) =>
            {
                foreach (var page in e.NewItems?.OfType<RibbonPage>() ?? Enumerable.Empty<RibbonPage>())
                {
                    page.PageCategory = this;
                }
            };
        }

        public ObservableCollection<RibbonPage> Pages { get; } = new ObservableCollection<RibbonPage>();

        public object Caption
        {
            get => GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }

        public IEnumerable PagesSource
        {
            get => (IEnumerable)GetValue(PagesSourceProperty);
            set => SetValue(PagesSourceProperty, value);
        }

        public DataTemplate PageTemplate
        {
            get => (DataTemplate)GetValue(PageTemplateProperty);
            set => SetValue(PageTemplateProperty, value);
        }
    }

    public class RibbonPageCategory : RibbonPageCategoryBase
    {
    }

    public class RibbonDefaultPageCategory : RibbonPageCategoryBase
    {
    }

    public class RibbonPage : FrameworkContentElement
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(object), typeof(RibbonPage), new PropertyMetadata(null));

        /// <summary>
        /// This stub only stores GroupsSource and GroupTemplateSelector and creates no page groups
        /// from them, unlike DevExpress.
        /// </summary>
        public static readonly DependencyProperty GroupsSourceProperty = DependencyProperty.Register(nameof(GroupsSource), typeof(IEnumerable), typeof(RibbonPage), new PropertyMetadata(null));

        public static readonly DependencyProperty GroupTemplateSelectorProperty = DependencyProperty.Register(nameof(GroupTemplateSelector), typeof(DataTemplateSelector), typeof(RibbonPage), new PropertyMetadata(null));

        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(nameof(IsVisible), typeof(bool), typeof(RibbonPage), new PropertyMetadata(true));

        public RibbonPageCategoryBase PageCategory { get; internal set; }

        /// <summary>
        /// In this stub ActualIsVisible stays true whatever IsVisible holds. DevExpress derives it
        /// from the page's own and its category's visibility.
        /// </summary>
        public bool ActualIsVisible { get; internal set; } = true;

        public object Caption
        {
            get => GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }

        public IEnumerable GroupsSource
        {
            get => (IEnumerable)GetValue(GroupsSourceProperty);
            set => SetValue(GroupsSourceProperty, value);
        }

        public DataTemplateSelector GroupTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(GroupTemplateSelectorProperty);
            set => SetValue(GroupTemplateSelectorProperty, value);
        }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }
    }

    [System.Windows.Markup.ContentProperty(nameof(Items))]
    public class RibbonPageGroup : FrameworkContentElement
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(object), typeof(RibbonPageGroup), new PropertyMetadata(null));

        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(nameof(IsVisible), typeof(bool), typeof(RibbonPageGroup), new PropertyMetadata(true));

        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();

        public object Caption
        {
            get => GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }
    }

    public class RibbonPageGroupControl : Control
    {
    }

    public class RibbonStatusBarControl : Control
    {
        /// <summary>
        /// This stub only stores the left and right item sources and the selector. No status bar
        /// items are generated from them, unlike DevExpress.
        /// </summary>
        public static readonly DependencyProperty LeftItemsSourceProperty = DependencyProperty.Register(nameof(LeftItemsSource), typeof(IEnumerable), typeof(RibbonStatusBarControl), new PropertyMetadata(null));

        public static readonly DependencyProperty RightItemsSourceProperty = DependencyProperty.Register(nameof(RightItemsSource), typeof(IEnumerable), typeof(RibbonStatusBarControl), new PropertyMetadata(null));

        public static readonly DependencyProperty ItemTemplateSelectorProperty = DependencyProperty.Register(nameof(ItemTemplateSelector), typeof(DataTemplateSelector), typeof(RibbonStatusBarControl), new PropertyMetadata(null));

        public IEnumerable LeftItemsSource
        {
            get => (IEnumerable)GetValue(LeftItemsSourceProperty);
            set => SetValue(LeftItemsSourceProperty, value);
        }

        public IEnumerable RightItemsSource
        {
            get => (IEnumerable)GetValue(RightItemsSourceProperty);
            set => SetValue(RightItemsSourceProperty, value);
        }

        public DataTemplateSelector ItemTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty);
            set => SetValue(ItemTemplateSelectorProperty, value);
        }
    }

    public class RibbonQuickAccessToolbarControl : Control
    {
    }

    /// <summary>
    /// Backstage: its tab items get it as their Backstage, and selecting a tab raises
    /// SelectedTabChanged.
    /// </summary>
    public class BackstageViewControl : ItemsControl
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(nameof(IsOpen), typeof(bool), typeof(BackstageViewControl),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty SelectedTabProperty = DependencyProperty.Register(nameof(SelectedTab), typeof(BackstageTabItem), typeof(BackstageViewControl),
            new PropertyMetadata(null, (d, e) => ((BackstageViewControl)d).SelectedTabChanged?.Invoke(d, new RibbonPropertyChangedEventArgs())));

        public event EventHandler<RibbonPropertyChangedEventArgs> SelectedTabChanged;

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public BackstageTabItem SelectedTab
        {
            get => (BackstageTabItem)GetValue(SelectedTabProperty);
            set => SetValue(SelectedTabProperty, value);
        }

        public IEnumerable<BackstageTabItem> Tabs => Items.OfType<BackstageTabItem>();

        public void Close() => IsOpen = false;

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            foreach (var tab in Tabs)
            {
                tab.Backstage = this;
            }
        }
    }

    public class BackstageItemBase : ContentControl
    {
    }

    public class BackstageTabItem : BackstageItemBase
    {
        public static readonly DependencyProperty ControlPaneProperty = DependencyProperty.Register(nameof(ControlPane), typeof(object), typeof(BackstageTabItem), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty BackstageProperty = DependencyProperty.Register(nameof(Backstage), typeof(BackstageViewControl), typeof(BackstageTabItem),
            new PropertyMetadata(null, (d, e) => ((BackstageTabItem)d).OnBackstageChanged((BackstageViewControl)e.OldValue)));

        public object ControlPane
        {
            get => GetValue(ControlPaneProperty);
            set => SetValue(ControlPaneProperty, value);
        }

        public BackstageViewControl Backstage
        {
            get => (BackstageViewControl)GetValue(BackstageProperty);
            internal set => SetValue(BackstageProperty, value);
        }

        protected virtual void OnBackstageChanged(BackstageViewControl oldValue)
        {
        }
    }

    public class BackstageButtonItem : BackstageItemBase
    {
    }

    public class BackstageSeparatorItem : BackstageItemBase
    {
    }
}

namespace DevExpress.Xpf.Ribbon.Internal
{
    public class RibbonPageHeaderLinksControl : Control
    {
    }

    public class BackstageControlPaneContentControl : ContentControl
    {
    }
}
