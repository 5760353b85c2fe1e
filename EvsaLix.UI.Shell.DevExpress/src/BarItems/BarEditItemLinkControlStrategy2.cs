using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using EvsaLix.UI.Controls;
using EvsaLix.UI.Views;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core.Native;

// ReSharper disable once CheckNamespace
namespace EvsaLix.UI.Shell.BarItems
{
    /// <summary>
    /// Edit link strategy with hide and disable through LinkStateHelper, supertip data binding,
    /// key-tip focus on hosted children, and auto-opening of the popup.
    /// </summary>
    public sealed class BarEditItemLinkControlStrategy2 : BarEditItemLinkControlStrategy, IDisposable
    {
        private LinkStateHelper _linkStateHelper;

        public BarEditItemLinkControlStrategy2(IBarItemLinkControl instance) : base(instance) { }

        public void Dispose()
        {
            _linkStateHelper?.Dispose();
        }

        /// <inheritdoc />
        public override bool CalcIsEnabledCore()
        {
            // The helper can only force the item off; otherwise the base rule decides.
            if (_linkStateHelper?.Disable() ?? false) return false;

            return base.CalcIsEnabledCore();
        }

        /// <inheritdoc />
        public override object CreateToolTip()
        {
            var toolTip = base.CreateToolTip();

            BarItemLinkControlExtensions.EnsureToolTipIsAttached(toolTip);

            return toolTip;
        }

        /// <inheritdoc />
        public override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // True when focus came from inside this lightweight link control itself; base focus
            // handling is then skipped and only the popup is opened.
            var isClickEvent = LayoutHelper.FindLayoutOrVisualParentObject(e.OriginalSource as DependencyObject, x => x is LightweightBarItemLinkControl, false, null) == FrameworkInstance;

            if (!isClickEvent)
            {
                base.OnGotKeyboardFocus(e);
            }

            if (Instance is BarEditItemLinkControl barEditItemLinkControl)
            {
                // Only the first popup found inside the editor is opened; an editor without one
                // does nothing more.
                var popup = barEditItemLinkControl.FindChildren<IPopup>().FirstOrDefault();

                popup?.Open();
            }
        }

        /// <inheritdoc />
        public override void OnLinkBaseChanged(BarItemLinkBase oldValue, BarItemLinkBase newValue)
        {
            _linkStateHelper?.Dispose();
            // The previous helper is disposed before a new one is made for the new link.
            _linkStateHelper = new LinkStateHelper(this, newValue);

            base.OnLinkBaseChanged(oldValue, newValue);
        }

        /// <inheritdoc />
        public override void OnLoaded()
        {
            // Any helper created before the first load is disposed before a new one is made.
            _linkStateHelper?.Dispose();
            _linkStateHelper = new LinkStateHelper(this, LinkBase);

            base.OnLoaded();
        }

        /// <inheritdoc />
        public override void OnRecycled()
        {
            _linkStateHelper?.Dispose();
            _linkStateHelper = new LinkStateHelper(this, LinkBase);

            base.OnRecycled();
        }

        // When the IBarItemLinkControl is being used within a LightweightBarItemLinkControl
        // we want to clear the attached LinkStateHelper that may have already been created
        /// <inheritdoc />
        public override void OnUnloaded()
        {
            _linkStateHelper?.Dispose();
            _linkStateHelper = null;

            base.OnUnloaded();
        }

        /// <inheritdoc />
        public override bool SelectOnKeyTip()
        {
            // Hosted children are tried in priority order; the first enabled child that takes the
            // key tip wins, and the base only runs when none does.
            foreach (var item in GetPreferredKeyTipOrder())
            {
                if (!item.IsEnabled) continue;

                if (!item.HandleKeyTip()) continue;

                // Exit menu mode to prevent a keyboard focus request crash
                NavigationTree.ExitMenuMode(true, true, false);

                return true;
            }

            return base.SelectOnKeyTip();
        }

        /// <inheritdoc />
        public override bool SetFocus()
        {
            // Same priority order as key tips; base focus is used only when no enabled child
            // accepts focus.
            foreach (var item in GetPreferredKeyTipOrder())
            {
                if (!item.IsEnabled) continue;

                if (!item.SetFocus()) continue;

                // Note, current lib version BarItemLinkControlStrategy.SetFocus(bool isClosingMenus) implementation does not call OnMenuModeExited method
                // Instead, we call NavigationTree.ExitMenuMode to skip menu mode reset (required to prevent a keyboard focus request crash)
                // OnMenuModeExited -> MenuMode reset -> OnMenuModeExited chain will be started if isClosingMenus parameter is passed true value.
                NavigationTree.ExitMenuMode(false, false);

                return true;
            }

            return base.SetFocus();
        }

        /// <inheritdoc />
        public override void UpdateActualShowGlyphInRibbon()
        {
            // The glyph shows in the ribbon whenever the item has one.
            Instance.ActualShowGlyph = Instance.HasGlyph;
        }

        /// <inheritdoc />
        public override void UpdateVisibility()
        {
            // During dispatcher shutdown visibility is left alone.
            if (FrameworkInstance.Dispatcher.HasShutdownStarted) return;

            // If hidden - collapse and return
            if (_linkStateHelper?.Hide() ?? false)
            {
                // Collapsed removes the item from layout, and the base logic is skipped so it
                // cannot undo this.
                FrameworkInstance.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }

            base.UpdateVisibility();
        }

        /// <summary>
        /// Inside a button group the editor is always small with text, whatever style the item asks
        /// for.
        /// </summary>
        protected override RibbonItemStyles CalcRibbonStyleInButtonGroup()
        {
            return RibbonItemStyles.SmallWithText;
        }

        /// <summary>
        /// Creates a prioritised list of ribbon items based on the elements that have gained focus
        /// </summary>
        /// <returns></returns>
        private System.Collections.Generic.List<IRibbonHostable> GetPreferredKeyTipOrder()
        {
            // Null when the instance is not a LightweightBarItemLinkControl, and then an empty
            // list is returned.
            var children = (Instance as LightweightBarItemLinkControl)?.FindChildren<IRibbonHostable>().ToList();

            var itemsWithFocus = children?
                                         .OfType<DependencyObject>()
                                         .Where(x => KeyTipNavigation.GetFocusOnKeyTipNavigated(x))
                                         .OfType<IRibbonHostable>()
                                         .ToList();

            // Children flagged to take focus on key-tip navigation come first, in found order,
            // then the rest; each child appears once.
            return itemsWithFocus?.Concat(children.Except(itemsWithFocus))
                                 .ToList() ?? new System.Collections.Generic.List<IRibbonHostable>();
        }
    }
}
