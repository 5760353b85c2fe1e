/*
 * Registers the table UI with the ribbon in two awaited steps. First it adds a right-side status
 * item that shows ConnectedTableViewModel through the Settings template, then it adds three groups
 * to the page made by BuildWithRailControlsPage. Each group binds one control view model type to
 * its XAML template and follows that content's visibility. The sort orders 0, 1 and 2 rank
 * Shutter, Rail and Attenuation.
 */
using System;
using System.Threading.Tasks;
using EvsaLix.UI.Table.ViewModels;
using EvsaLix.UI.Table.Templates;
using EvsaLix.UI.Views;
using EvsaLix.UI.Ribbon;

namespace EvsaLix.UI.Table
{
    public class TableControlsLoader : RibbonUILoader
    {
        public override async Task Load(IRibbonUIBuilder builder)
        {
            // The status item comes first, so it exists even if a later group build throws.
            await builder.BuildStatusItem<ConnectedTableViewModel>(
                "TableSettings",
                RibbonStatusSide.Right,
                 b =>
                 {
                     b.WithSortOrder(0)
                         .WithTemplate(TableTemplates.Settings);
                 }).ConfigureAwait(false);

            await builder.BuildWithRailControlsPage(async pageBuilder =>
            {
                // Each group's sort order sets its rank within the page, whatever order the
                // BuildGroup calls run in.
                await pageBuilder.BuildGroup<AttenuationControlViewModel>(
                    "AttenuationGroup", 
                    groupBuilder =>
                    {
                        groupBuilder.WithSortOrder(2)
                            .WithCaption("Attenuation")
                            .WithTemplate(TableTemplates.Attenuator);

                        // Each group's view model derives from TableControlViewModel, whose
                        // IsVisible follows the connector's ConnectionChanged events and is
                        // exposed through IVisibleAware.
                        groupBuilder.SynchronizeVisibilityWithContent();
                            
                    }).ConfigureAwait(false);
                
                await pageBuilder.BuildGroup<RailControlViewModel>(
                    "RailGroup", 
                    groupBuilder =>
                    {
                        groupBuilder.WithSortOrder(1)
                            .WithCaption("Rail")
                            .WithTemplate(TableTemplates.Rail);

                        groupBuilder.SynchronizeVisibilityWithContent();
                            
                    }).ConfigureAwait(false);
                
                await pageBuilder.BuildGroup<ShutterControlViewModel>(
                    "ShutterGroup",
                    groupBuilder =>
                    {
                        groupBuilder.WithSortOrder(0)
                            .WithCaption("Shutter")
                            .WithTemplate(TableTemplates.Shutter);

                        groupBuilder.SynchronizeVisibilityWithContent();
                    }).ConfigureAwait(false);

            }).ConfigureAwait(false);
        }
    }
}
