/*
 * A ribbon item listed on the left or right side of the status items; its generic form narrows
 * Content to any type, with none of the constraint IRibbonItem's generic form has.
 */
using System.ComponentModel;

using EvsaLix.Extensions;
using EvsaLix.UI.Templating;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Ribbon
{
	public interface IRibbonStatusItem<out T> : IRibbonStatusItem
	{
		new T Content { get; }
	}

	public interface IRibbonStatusItem :
		IRibbonItem,
		INotifyDisposed,
		IDisposable,
		INotifyPropertyChanged,
		IEnablable,
		IVisibleAware,
		IScopeTemplated
	{
		RibbonStatusSide Side { get; }
	}
}
