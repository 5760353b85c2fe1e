using System.Collections.Generic;
using System.ComponentModel;

using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Templating;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Ribbon
{
	/// <summary>
	/// Ribbon tab made of groups.
	/// </summary>
	public interface IRibbonPage : IRibbonPageItem, INotifyPropertyChanged, IKeyTipNavigable, IScopeTemplated
	{
		string Caption { get; set; }

		IReadOnlyList<IRibbonPageGroup> Groups { get; }

		/// <summary>
		///     Gets a value indicating whether this page has visible groups. Groups that are collapsed are not
		///     included in this property.
		/// </summary>
		/// <value> True if has visible groups, false if not. </value>
		bool HasVisibleGroups { get; }

		/// <summary>
		/// If true, the page hides when none of its groups are visible.
		/// </summary>
		bool HideIfNoGroupsAreVisible { get; set; }

		bool IsDefault { get; set; }

		bool IsSelected { get; }

		/// <summary>
		/// Groups the user can show or hide.
		/// </summary>
		IReadOnlyList<IRibbonPageGroup> UserConfigurableGroups { get; }

		void AddGroup(IRibbonPageGroup group);

		void DeselectPage();

		void MakeDefault();

		void RemoveGroup(IRibbonPageGroup group);

		void SelectPage();

		IRibbonCategory ParentCategory { get; set; }
	}
}
