/*
 * Populates the ribbon with a left-side status item bound to ConnectedTableViewModel, then the
 * shared table page with groups for the attenuation, rail and shutter view models. The groups are
 * built in that order, but sort orders 2, 1 and 0 display them as shutter, rail, attenuation. Each
 * group syncs its visibility with its content, so the page hides itself when none are visible.
 */
using System;
using System.Threading.Tasks;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Table.Templates;
using EvsaLix.UI.Views;
using MotionUtility.UI.ViewModels;

namespace MotionUtility.UI.Table
{
	public class TableControlsLoader : RibbonUILoader
	{
		public override async Task Load(IRibbonUIBuilder builder)
		{
			await builder.BuildStatusItem<ConnectedTableViewModel>("TableSettings", RibbonStatusSide.Left, b =>
				{
					b.WithSortOrder(0)
						.WithTemplate(TableTemplates.Settings);
				})
				.ConfigureAwait(false);

			await builder.BuildWithRailControlsPage(async pageBuilder =>
				{
					await pageBuilder.BuildGroup<AttenuationControlViewModel>("AttenuationGroup",
							groupBuilder =>
							{
								groupBuilder.WithSortOrder(2)
									.WithCaption("Attenuation")
									.WithTemplate(TableTemplates.Attenuator);
								groupBuilder.SynchronizeVisibilityWithContent();
							})
						.ConfigureAwait(false);

					await pageBuilder.BuildGroup<RailControlViewModel>("RailGroup",
							groupBuilder =>
							{
								groupBuilder.WithSortOrder(1)
									.WithCaption("Rail")
									.WithTemplate(TableTemplates.Rail);
								groupBuilder.SynchronizeVisibilityWithContent();
							})
						.ConfigureAwait(false);

					await pageBuilder.BuildGroup<ShutterControlViewModel>("ShutterGroup",
							groupBuilder =>
							{
								groupBuilder.WithSortOrder(0)
									.WithCaption("Shutter")
									.WithTemplate(TableTemplates.Shutter);
								groupBuilder.SynchronizeVisibilityWithContent();
							})
						.ConfigureAwait(false);
				})
				.ConfigureAwait(false);
		}
	}
}
