/*
 * Joins the backstage tab, grouped tab and grouped view contracts, and redeclares Name, Caption
 * and SortOrder with new, hiding the inherited members of the same names.
 */
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Ribbon.Backstage;

public interface IBackstageGroupedTabItem : IBackstageTabItem, IGroupedTabItem, IGroupedView
{
	#region Properties
	new string Name { get; }

	new string Caption { get; set; }

	new SortOrder SortOrder { get; }
	#endregion
}
