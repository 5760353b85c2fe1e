/*
 * Adds a helper that builds the shared "TablePage" ribbon page. Through IfCreated it is captioned
 * "Table", sorted second, made visible and set to hide when none of its groups are visible. The
 * caller's action then adds its own content. Null arguments throw before anything is built.
 */
using System;
using System.Threading.Tasks;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Views;

namespace MotionUtility.UI.Table
{
	public static class RibbonExtensions
	{
		public static async Task BuildWithRailControlsPage(this IRibbonUIBuilder builder, Func<IRibbonPageBuilder, Task> pageBuildAction)
		{
			if (builder == null) throw new ArgumentNullException(nameof(builder));
			if (pageBuildAction == null) throw new ArgumentNullException(nameof(pageBuildAction));

			await builder.BuildPage("TablePage",
					async pageBuilder =>
					{
						await pageBuilder.IfCreated(b => b
							.WithCaption("Table")
							.WithSortOrder(SortOrder.Second)
							.Configure(page =>
							{
								page.HideIfNoGroupsAreVisible = true;
								page.IsVisible = true;
							}))
							.ConfigureAwait(false);

						await pageBuildAction(pageBuilder)
							.ConfigureAwait(false);
					})
				.ConfigureAwait(false);
		}
	}
}
