/*
 * Adds a diagnostics workspace to the advanced views page. Inside the block passed to IfCreated,
 * it builds a docked, tab-templated workspace with visibility synchronization and persistence,
 * plus a ribbon group with one toggle for that tab. After that block, it builds the workspace
 * again under the same name "DiagnosticsWorkspace" with a fresh TabViewModel. This time it wraps
 * the content in a TabBuilder and hands it to the caller's callback.
 */
using System;
using System.Threading.Tasks;
using EvsaLix.UI.Configuration;
using EvsaLix.UI.Docking;
using EvsaLix.UI.Icons;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Templates;
using EvsaLix.UI.ViewModels;
using JetBrains.Annotations;

namespace EvsaLix.UI.Views
{
    public static class SharedWorkspaceBuilderExtensions
    {
        /// <summary>
        /// Throws on a null builder or callback, and returns the same builder so calls can be
        /// chained.
        /// </summary>
        public static async Task<IRibbonUIBuilder> BuildWithDiagnosticsWorkspace(
            [NotNull] this IRibbonUIBuilder builder,
            Func<ITabBuilder, Task> tabBuilder)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }
            if (tabBuilder == null)
            {
                throw new ArgumentNullException(nameof(tabBuilder));
            }

            await builder.BuildWithAdvancedViewsPage(async pageBuilder =>
            {
                await pageBuilder.IfCreated(async b =>
                {
                    // This single TabViewModel is shared by the workspace and the toggle below, so
                    // the toggle acts on this tab.
                    var tabViewModel = new TabViewModel("DiagnosticsTab") {Caption = SPResource.Diagnostics};
                    await builder.BuildWorkspace(
                        "DiagnosticsWorkspace",
                        tabViewModel,
                        workspaceBuilder =>
                        {
                            // The nested static calls run from the inside out: caption and
                            // template are set first, then SynchronizeVisibility,
                            // SynchronizeDocked and SynchronizeFloating, and finally
                            // RememberVisibility, which subscribes the path to the persister's
                            // Setup.
                            WorkspaceBuilderExtensions.RememberVisibility(
                                WorkspaceBuilderExtensions.SynchronizeFloating(
                                    WorkspaceBuilderExtensions.SynchronizeDocked(
                                        WorkspaceBuilderExtensions.SynchronizeVisibility(
                                            workspaceBuilder
                                                .WithCaption(SPResource.Diagnostics)
                                                .WithTemplate(ClientUITemplates.Tab)))),
                                path => builder.PersisterSelector.Setup.Subscribe(path),
                                true);
                            workspaceBuilder.ConfigureWorkspace(ws => ws.Dock());
                            return Task.CompletedTask;
                        }).ConfigureAwait(false);

                    // The group is given sort order 1, and AllowPreferredVisibility is turned off.
                    await pageBuilder.BuildGroup<DisplayToggleViewModel>(
                        "DiagnosticsViewGroup",
                        groupBuilder =>
                        {
                            groupBuilder.WithCaption("Diagnostics").WithTemplate(
                                    ClientUITemplates.DisplayToggle)
                                .WithSortOrder(1)
                                .ConfigureGroup(group =>
                                {
                                    group.AllowPreferredVisibility = false;
                                    group.Content.AddToggle(
                                        "DiagnosticsWorkspaceVisibilityToggle",
                                        "Diagnostics",
                                        tabViewModel,
                                        ActionIcons.BugReport,
                                        "D");
                                });
                            return Task.CompletedTask;
                        }).ConfigureAwait(false);
                }).ConfigureAwait(false);

                // This call is outside the IfCreated block, so it runs every time the page
                // callback runs.
                await builder.BuildWorkspace(
                    "DiagnosticsWorkspace",
                    new TabViewModel("DiagnosticsTab") {Caption = SPResource.Diagnostics},
                    workspaceBuilder =>
                    {
                        // tb is set only inside the ConfigureContent callback. tabBuilder receives
                        // whatever tb holds once ConfigureContent returns, which is null if that
                        // callback has not run yet.
                        TabBuilder tb = null;
                        workspaceBuilder.ConfigureContent(tabViewModel => { tb = new TabBuilder(builder, tabViewModel, false); });
                        return tabBuilder(tb);
                    }).ConfigureAwait(false);
            }).ConfigureAwait(false);
            return builder;
        }
    }
}
