using System.Windows.Input;
using DevExpress.Xpf.Ribbon;
using Microsoft.Xaml.Behaviors;
using RibbonPage = DevExpress.Xpf.Ribbon.RibbonPage;

namespace EvsaLix.UI.Shell.Behaviors
{
    /// <summary>
    /// Used to allow users to change tabs in the Ribbon using the scroll wheel
    /// </summary>
    public class MouseWheelPageSelectionBehavior : Behavior<DevExpress.Xpf.Ribbon.RibbonControl>
    {
        /// <inheritdoc />
        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.PreviewMouseWheel += WhenRibbonMouseWheelIsPreviewed;
        }

        /// <inheritdoc />
        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.PreviewMouseWheel -= WhenRibbonMouseWheelIsPreviewed;
        }

        private void WhenRibbonMouseWheelIsPreviewed(object sender, MouseWheelEventArgs e)
        {
            // A wheel event with zero delta gives no direction, so it is ignored.
            if (!(sender is DevExpress.Xpf.Ribbon.RibbonControl ribbonControl)) return;
            if (e.Delta == 0) return;

            // While the ribbon has keyboard focus the wheel is left to the focused element.
            if (ribbonControl.IsKeyboardFocusWithin) return;

            if (ribbonControl.SelectedPage == null) return;
            // Only pages in a category can be stepped through; a page without one is left as is.
            if (ribbonControl.SelectedPage.PageCategory == null) return;

            var selectedPageIndex = ribbonControl.SelectedPage.PageCategory.Pages.IndexOf(ribbonControl.SelectedPage);

            int newPageIndex;

            // Scrolling down (negative delta) moves to the next page and scrolling up to the
            // previous one, one page per event whatever the delta size.
            if (e.Delta < 0)
            {
                newPageIndex = selectedPageIndex + 1;
            }
            else
            {
                newPageIndex = selectedPageIndex - 1;
            }

            // No wrap-around: at the first or last page the event passes through unhandled.
            if (newPageIndex < 0 || ribbonControl.SelectedPage.PageCategory.Pages.Count - 1 < newPageIndex)
            {
                return;
            }

            var newSelectedPage = ribbonControl.SelectedPage.PageCategory.Pages[newPageIndex];
            if (newSelectedPage == null) return;

            // A hidden neighbour stops the move instead of being skipped, so the selection stays
            // put.
            if (!newSelectedPage.ActualIsVisible) return;

            //if the focus was in the ribbon and became in the ribbon again changing the tab does not update the content of the toolbar.
            //need to move focus out and in again so that it works
            if (ribbonControl.IsKeyboardFocusWithin)
            {
                ribbonControl.Focus();
            }

            ribbonControl.SelectedPage = newSelectedPage;
            // Marking the event handled stops the wheel from also scrolling anything else.
            e.Handled = true;
        }
    }
}
