/*
 * Lets a static ribbon item be disabled or collapsed by a LinkStateHelper tied to its current
 * link, and gives it a small-with-text page-group style by default. Link change, load and recycle
 * each dispose the previous helper and build a new one, and unload drops it. While the helper is
 * null, enabled state and visibility come from the base strategy. Tooltips get their contextual
 * text bound when they are created.
 */
using System;
using DevExpress.Xpf.Bars;

// ReSharper disable once CheckNamespace
namespace EvsaLix.UI.Shell.BarItems
{
    public sealed class BarStaticItemLinkControlStrategy2 : BarStaticItemLinkControlStrategy, IDisposable
    {
        /// <summary>
        /// Holds at most one live helper, because every replacement disposes the old one first.
        /// </summary>
        private LinkStateHelper _linkStateHelper;

        public BarStaticItemLinkControlStrategy2(IBarItemLinkControl instance) : base(instance) { }

        public void Dispose()
        {
            _linkStateHelper?.Dispose();
        }

        /// <InheritDoc />
        public override bool CalcIsEnabledCore()
        {
            // A null helper, as after OnUnloaded, makes this test false, so the base rule decides.
            if (_linkStateHelper?.Disable() ?? false) return false;

            return base.CalcIsEnabledCore();
        }

        /// <InheritDoc />
        public override object CreateToolTip()
        {
            var toolTip = base.CreateToolTip();

            BarItemLinkControlExtensions.EnsureToolTipIsAttached(toolTip);

            return toolTip;
        }

        /// <InheritDoc />
        public override void OnLinkBaseChanged(BarItemLinkBase oldValue, BarItemLinkBase newValue)
        {
            _linkStateHelper?.Dispose();
            // The helper is replaced before the base call, so anything that call checks through
            // Disable or Hide uses the helper for the new link.
            _linkStateHelper = new LinkStateHelper(this, newValue);

            base.OnLinkBaseChanged(oldValue, newValue);
        }

        /// <InheritDoc />
        public override void OnLoaded()
        {
            // Any helper made before the first load is disposed before a new one is made.
            _linkStateHelper?.Dispose();
            _linkStateHelper = new LinkStateHelper(this, LinkBase);

            base.OnLoaded();
        }

        /// <InheritDoc />
        public override void OnRecycled()
        {
            _linkStateHelper?.Dispose();
            _linkStateHelper = new LinkStateHelper(this, LinkBase);

            base.OnRecycled();
        }

        // When the IBarItemLinkControl is being used within a LightweightBarItemLinkControl
        // we want to clear the attached LinkStateHelper that may have already been created
        /// <InheritDoc />
        public override void OnUnloaded()
        {
            _linkStateHelper?.Dispose();
            _linkStateHelper = null;

            base.OnUnloaded();
        }

        /// <InheritDoc />
        public override void UpdateActualShowGlyphInRibbon()
        {
            // Shows the glyph whenever the item has one, without applying the base rule.
            Instance.ActualShowGlyph = Instance.HasGlyph;
        }

        /// <InheritDoc />
        public override void UpdateVisibility()
        {
            // Visibility is left untouched once the dispatcher has begun shutting down.
            if (FrameworkInstance.Dispatcher.HasShutdownStarted) return;

            // If hidden - collapse and return
            if (_linkStateHelper?.Hide() ?? false)
            {
                FrameworkInstance.Visibility = System.Windows.Visibility.Collapsed;
                // Returning here keeps the base update from running, so it cannot change the
                // collapsed state.
                return;
            }

            base.UpdateVisibility();
        }

        protected override RibbonItemStyles CalcRibbonStyleInPageGroup()
        {
            // An explicit style wins, e.g. Large stays Large, while Default becomes SmallWithText.
            if (Item.RibbonStyle != RibbonItemStyles.Default)
                return Item.RibbonStyle;

            return RibbonItemStyles.SmallWithText;
        }
    }
}
