using System.ComponentModel;

using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Templating;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Ribbon;

/// <summary>
///     Defines a type that represents something that is displayed in a <see cref="IRibbon" />
/// </summary>
public interface IRibbonItem :
	IScopeTemplated,
	INotifyDisposed,
	IDisposable,
	INotifyPropertyChanged,
	IEnablable,
	IVisibleAware
{
	object Content { get; }

	SortOrder SortOrder { get; set; }

	string Name { get; }
}

/// <summary>
/// Ribbon item whose content has a known view model type.
/// </summary>
public interface IRibbonItem<out T> : IRibbonItem where T : class, IViewModel
{
	new T Content { get; }
}
