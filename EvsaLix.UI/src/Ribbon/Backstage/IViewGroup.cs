/*
 * A named, captioned, sortable group holding content for a view, with enabling, templating,
 * visibility and change notification; the generic form is covariant and narrows Content to a view
 * model type.
 */
using System.ComponentModel;

using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Templating;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Ribbon.Backstage;

public interface IViewGroup : IVisibleAware, IEnablable, IScopeTemplated, INotifyPropertyChanged, INotifyDisposed
{
	#region Properties
	string Name { get; }

	object Content { get; }

	string Caption { get; }

	SortOrder SortOrder { get; }
	#endregion
}

public interface IViewGroup<out T> : IViewGroup where T : class, IViewModel
{
	#region Properties
	new T Content { get; }
	#endregion
}
