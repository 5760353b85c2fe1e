/*
 * Copies contextual tooltip text into a DevExpress supertip through bindings, once per supertip.
 * Both overloads end in the object-based one. It binds only when the tooltip is a SuperTipControl
 * holding a CustomSuperTip, and it then clears the supertip's Tag so that later calls do nothing.
 */
using System.Windows.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Shell.BarItems
{
    internal static class BarItemLinkControlExtensions
    {
        public static void EnsureToolTipIsAttached(this BarItemLinkControl barItemLinkControl)
        {
            // A ToolTip that is not a BarItemLinkControlToolTip yields null here, and the overload
            // below ignores null.
            EnsureToolTipIsAttached((barItemLinkControl.ToolTip as BarItemLinkControlToolTip)?.Content);
        }

        public static void EnsureToolTipIsAttached(object toolTipControl)
        {
            // Transfer API information to supertip
            if (!(toolTipControl is SuperTipControl superTipControl) ||
                !(superTipControl.SuperTip is CustomSuperTip superTip)) return;

            if (superTip.Tag is ContextualToolTip tag)
            {
                // Each path reads the Value of a member of the tag, e.g. "Header.Value". Source
                // holds the tag itself, so these bindings keep working after Tag is cleared below.
                var headerBinding = new Binding($"{nameof(tag.Header)}.Value")
                {
                    Source = tag
                };

                BindingOperations.SetBinding(superTip, CustomSuperTip.HeaderProperty, headerBinding);

                var acceleratorBinding = new Binding($"{nameof(tag.AcceleratorGesture)}.Value")
                {
                    Source = tag
                };

                BindingOperations.SetBinding(superTip, CustomSuperTip.AcceleratorGestureProperty, acceleratorBinding);

                var descriptionBinding = new Binding($"{nameof(tag.Description)}.Value")
                {
                    Source = tag
                };

                BindingOperations.SetBinding(superTip, CustomSuperTip.DescriptionProperty, descriptionBinding);

                var explanationBinding = new Binding($"{nameof(tag.Explanation)}.Value")
                {
                    Source = tag
                };

                BindingOperations.SetBinding(superTip, CustomSuperTip.ExplanationProperty, explanationBinding);
            }

            // Avoid binding the information again during recycling and initialisation
            superTip.Tag = null;
        }
    }
}
