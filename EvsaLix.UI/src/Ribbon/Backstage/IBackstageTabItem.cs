/*
 * A backstage item that is also a tab item; it redeclares Name, Caption and SortOrder, with
 * SortOrder read-only here although IBackstageItem gives it a setter.
 */
using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Ribbon.Backstage;

public interface IBackstageTabItem : IBackstageItem, ITabItem
{
	#region Properties
	string Name { get; }

	string Caption { get; set; }

	SortOrder SortOrder { get; }
	#endregion
}
