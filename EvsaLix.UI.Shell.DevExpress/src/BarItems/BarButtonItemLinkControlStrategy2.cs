using System;
using DevExpress.Xpf.Bars;

// ReSharper disable once CheckNamespace
namespace EvsaLix.UI.Shell.BarItems
{
    /// <summary>
    /// Lets a LinkStateHelper hide or disable a button link, and wires custom tooltip data into its
    /// supertip.
    /// </summary>
    public sealed class BarButtonItemLinkControlStrategy2 : BarButtonItemLinkControlStrategy, IDisposable
    {
        private LinkStateHelper _linkStateHelper;

        public BarButtonItemLinkControlStrategy2(IBarItemLinkControl instance) : base(instance) { }

        public void Dispose()
        {
            _linkStateHelper?.Dispose();
        }

        /// <InheritDoc />
        public override bool CalcIsEnabledCore()
        {
            // The helper can only force the item off; when it allows, or there is no helper, the
            // base rule decides.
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
            // A new helper is made per link, and the old one is disposed first so it stops
            // tracking the previous link.
            _linkStateHelper = new LinkStateHelper(this, newValue);

            base.OnLinkBaseChanged(oldValue, newValue);
        }

        /// <InheritDoc />
        public override void OnLoaded()
        {
            // Any helper created before the first load is disposed before a new one is made.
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
            // The glyph shows in the ribbon whenever the item has one, whatever the ribbon would
            // otherwise decide.
            Instance.ActualShowGlyph = Instance.HasGlyph;
        }

        /// <InheritDoc />
        public override void UpdateVisibility()
        {
            // During dispatcher shutdown visibility is left alone, so the helper is not queried
            // any more.
            if (FrameworkInstance.Dispatcher.HasShutdownStarted) return;

            // If hidden - collapse and return
            if (_linkStateHelper?.Hide() ?? false)
            {
                // Collapsed takes the item out of layout; the base visibility logic is skipped so
                // it cannot show it again.
                FrameworkInstance.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }

            base.UpdateVisibility();
        }
    }
}
