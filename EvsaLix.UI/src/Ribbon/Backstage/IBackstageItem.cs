using System.ComponentModel;

using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Ribbon.Backstage;

public interface IBackstageItem :
	IEnablable,
	IVisibleAware,
	IKeyTipNavigable,
	INotifyPropertyChanged,
	INotifyDisposed,
	IDisposable
{
	#region Properties
	string Caption { get; set; }

	SortOrder SortOrder { get; set; }
	/// <summary>
	///     Gets the name of the item. This must be unique within a specific view model. Use
	///     <see cref="ReservedTabNames" /> to use a reserved name when applicable.
	/// </summary>
	/// <value> The name. </value>
	string Name { get; }
	#endregion
}
