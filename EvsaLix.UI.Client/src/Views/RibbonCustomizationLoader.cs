using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Templates;
using EvsaLix.UI.ViewModels;
using System.Threading.Tasks;

namespace EvsaLix.UI.Views;

/// <summary>
/// Ribbon loader that adds the ribbon group visibility customization item to the page header.
/// </summary>
public class RibbonCustomizationLoader : RibbonUILoader
{
	public override async Task Load(IRibbonUIBuilder builder)
	{
		await builder.BuildPageHeaderItem<RibbonGroupVisibilityViewModel>("RibbonPageCustomization", ib =>
			{
				// This adds the group visibility item to the page header with sort order 100, and
				// ClientUITemplates.RibbonGroupVisibility supplies its template.
				ib.WithSortOrder((SortOrder)100).WithTemplate(ClientUITemplates.RibbonGroupVisibility);
				return Task.CompletedTask;
			})
			.ConfigureAwait(false);

	}
}
