// Stands in for DevExpress (DevExpress.Xpf.Bars): compile-level replacement, called members only.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DevExpress.Xpf.Bars
{
    [Flags]
    public enum RibbonItemStyles
    {
        Default = 0,
        SmallWithText = 2
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : RoutedEventArgs
    {
    }

    public class BarItem : FrameworkContentElement
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(BarItem), new PropertyMetadata(null));

        public static readonly DependencyProperty RibbonStyleProperty = DependencyProperty.Register(nameof(RibbonStyle), typeof(RibbonItemStyles), typeof(BarItem), new PropertyMetadata(RibbonItemStyles.Default));

        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(nameof(Content), typeof(object), typeof(BarItem), new PropertyMetadata(null));

        public static readonly DependencyProperty ContentTemplateProperty = DependencyProperty.Register(nameof(ContentTemplate), typeof(DataTemplate), typeof(BarItem), new PropertyMetadata(null));

        public object Content
        {
            get => GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public DataTemplate ContentTemplate
        {
            get => (DataTemplate)GetValue(ContentTemplateProperty);
            set => SetValue(ContentTemplateProperty, value);
        }

        /// <summary>
        /// ItemClick is never raised in this stub, unlike DevExpress, which raises it when the item
        /// is clicked.
        /// </summary>
        public event ItemClickEventHandler ItemClick;

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public RibbonItemStyles RibbonStyle
        {
            get => (RibbonItemStyles)GetValue(RibbonStyleProperty);
            set => SetValue(RibbonStyleProperty, value);
        }
    }

    public class BarItemSeparator : BarItem
    {
    }

    public abstract class BarItemLinkBase : FrameworkContentElement
    {
    }

    public class BarItemLink : BarItemLinkBase
    {
        public BarItem Item { get; set; }
    }

    public class BarButtonItemLink : BarItemLink
    {
    }

    public class BarCheckItemLink : BarButtonItemLink
    {
    }

    public class BarSplitButtonItemLink : BarButtonItemLink
    {
    }

    public class BarSplitCheckItemLink : BarSplitButtonItemLink
    {
    }

    public class BarStaticItemLink : BarItemLink
    {
    }

    public class BarSubItemLink : BarItemLink
    {
    }

    public class BarEditItemLink : BarItemLink
    {
    }

    public interface IBarItemLinkControl
    {
        bool ActualShowGlyph { get; set; }

        bool HasGlyph { get; }
    }

    public class BarItemLinkControl : Control, IBarItemLinkControl
    {
        public bool ActualShowGlyph { get; set; }

        public bool HasGlyph { get; set; }

        public BarItemLink Link { get; set; }
    }

    public class BarButtonItemLinkControl : BarItemLinkControl
    {
    }

    public class BarCheckItemLinkControl : BarButtonItemLinkControl
    {
    }

    public class BarSplitButtonItemLinkControl : BarButtonItemLinkControl
    {
    }

    public class BarSplitCheckItemLinkControl : BarSplitButtonItemLinkControl
    {
    }

    public class BarStaticItemLinkControl : BarItemLinkControl
    {
    }

    public class BarSubItemLinkControl : BarItemLinkControl
    {
    }

    public class BarEditItemLinkControl : BarItemLinkControl
    {
    }

    /// <summary>
    /// Lightweight host of one bar item link.
    /// </summary>
    public class LightweightBarItemLinkControl : BarItemLinkControl
    {
    }

    public class BarItemLinkControlToolTip : ToolTip
    {
    }

    /// <summary>
    /// Behaviour of one link control: enabled state, visibility, tooltip, focus and ribbon style.
    /// </summary>
    public class BarItemLinkControlStrategy
    {
        public BarItemLinkControlStrategy(IBarItemLinkControl instance)
        {
            Instance = instance;
        }

        public IBarItemLinkControl Instance { get; }

        public FrameworkElement FrameworkInstance => Instance as FrameworkElement;

        public BarItemLinkBase LinkBase { get; private set; }

        public BarItem Item => (LinkBase as BarItemLink)?.Item;

        public virtual bool CalcIsEnabledCore() => Item?.IsEnabled ?? true;

        public void UpdateIsEnabled() => FrameworkInstance.IsEnabled = CalcIsEnabledCore();

        public virtual object CreateToolTip() => new BarItemLinkControlToolTip();

        public virtual void OnLinkBaseChanged(BarItemLinkBase oldValue, BarItemLinkBase newValue) => LinkBase = newValue;

        public virtual void OnLoaded()
        {
        }

        public virtual void OnRecycled()
        {
        }

        public virtual void OnUnloaded()
        {
        }

        public virtual void UpdateActualShowGlyphInRibbon()
        {
        }

        /// <summary>
        /// This stub always shows the control, unlike DevExpress, which derives visibility from the
        /// item.
        /// </summary>
        public virtual void UpdateVisibility() => FrameworkInstance.Visibility = Visibility.Visible;

        public virtual void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
        }

        public virtual bool SelectOnKeyTip() => false;

        public virtual bool SetFocus() => FrameworkInstance?.Focus() ?? false;

        protected virtual RibbonItemStyles CalcRibbonStyleInPageGroup() => Item?.RibbonStyle ?? RibbonItemStyles.Default;

        protected virtual RibbonItemStyles CalcRibbonStyleInButtonGroup() => CalcRibbonStyleInPageGroup();
    }

    public class BarButtonItemLinkControlStrategy : BarItemLinkControlStrategy
    {
        public BarButtonItemLinkControlStrategy(IBarItemLinkControl instance) : base(instance) { }
    }

    public class BarCheckItemLinkControlStrategy : BarButtonItemLinkControlStrategy
    {
        public BarCheckItemLinkControlStrategy(IBarItemLinkControl instance) : base(instance) { }
    }

    public class BarSplitButtonItemLinkControlStrategy : BarButtonItemLinkControlStrategy
    {
        public BarSplitButtonItemLinkControlStrategy(IBarItemLinkControl instance) : base(instance) { }
    }

    public class BarSplitCheckItemLinkControlStrategy : BarSplitButtonItemLinkControlStrategy
    {
        public BarSplitCheckItemLinkControlStrategy(IBarItemLinkControl instance) : base(instance) { }
    }

    public class BarStaticItemLinkControlStrategy : BarItemLinkControlStrategy
    {
        public BarStaticItemLinkControlStrategy(IBarItemLinkControl instance) : base(instance) { }
    }

    public class BarSubItemLinkControlStrategy : BarItemLinkControlStrategy
    {
        public BarSubItemLinkControlStrategy(IBarItemLinkControl instance) : base(instance) { }
    }

    public class BarEditItemLinkControlStrategy : BarItemLinkControlStrategy
    {
        public BarEditItemLinkControlStrategy(IBarItemLinkControl instance) : base(instance) { }
    }

    /// <summary>
    /// Registry of the strategy factory used for each link type.
    /// </summary>
    public sealed class BarItemLinkControlStrategyCreator
    {
        private readonly Dictionary<Type, Func<IBarItemLinkControl, BarItemLinkControlStrategy>> _factories = new Dictionary<Type, Func<IBarItemLinkControl, BarItemLinkControlStrategy>>();

        public static BarItemLinkControlStrategyCreator Default { get; } = new BarItemLinkControlStrategyCreator();

        public void RegisterObject<TLink, TControl, TStrategy>(Func<IBarItemLinkControl, TStrategy> create)
            where TLink : BarItemLinkBase
            where TControl : IBarItemLinkControl
            where TStrategy : BarItemLinkControlStrategy
        {
            _factories[typeof(TLink)] = create;
        }
    }

    public static class NavigationTree
    {
        /// <summary>
        /// The stand-in has no menu mode, so there is nothing to leave.
        /// </summary>
        public static void ExitMenuMode(bool exitAll, bool closeMenus, bool restoreFocus = false)
        {
        }
    }

    public class PopupMenu : ContextMenu
    {
    }
}
