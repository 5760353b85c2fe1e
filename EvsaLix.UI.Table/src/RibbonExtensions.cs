using System;
using System.Threading.Tasks;
using EvsaLix.UI.Views;
using EvsaLix.UI.Ribbon;

namespace EvsaLix.UI.Table
{
    public static class RibbonExtensions
    {
        /// <summary>
        /// Wraps BuildPage for "TablePage" and applies the caption, order and visibility settings
        /// once, then lets the caller add groups. Both arguments must be non-null.
        /// </summary>
        public static async Task BuildWithRailControlsPage(this IRibbonUIBuilder builder,
            Func<IRibbonPageBuilder, Task> pageBuildAction)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }
            
            if (pageBuildAction == null)
            {
                throw new ArgumentNullException(nameof(pageBuildAction));
            }

            await builder.BuildPage("TablePage", async pageBuilder =>
            {
                // IfCreated keeps this setup to the builder call that first creates the page, so a
                // second call here does not reapply it.
                await pageBuilder.IfCreated(b =>
                    b.WithCaption("Table")
                        .WithSortOrder(2)
                        .Configure(page =>
                        {
                            // Hide the page if all of its groups are hidden.
                            // In other words, if the application doesn't recognize any
                            // interface on the rail, no RibbonPage about rail is going to be shown.
                            page.HideIfNoGroupsAreVisible = true;
                            // The page starts visible and relies on HideIfNoGroupsAreVisible to
                            // hide it later.
                            page.IsVisible = true;
                        })).ConfigureAwait(false);

                // Groups are added only after the page settings, inside the same BuildPage
                // callback.
                await pageBuildAction(pageBuilder).ConfigureAwait(false);
            }).ConfigureAwait(false);
        }
    }
}
