/*
 * A ribbon page group with caption, caption command, view model content, name and sort order,
 * keeping the visibility it is asked for in PreferVisible apart from ActualIsVisible. A separate
 * interface lets a group's view model be given its parent page, and the generic form narrows
 * Content.
 */
using System.ComponentModel;
using System.Windows.Input;

using EvsaLix.Extensions;
using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Templating;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Ribbon;

public interface IRibbonPageGroupViewModelParentable
{
	IRibbonPage ParentPage { get; set; }
}

/// <summary>
/// Covariant in T, so a group of a derived view model can be used where one of its base type is
/// expected.
/// </summary>
public interface IRibbonPageGroup<out T> : IRibbonPageGroup where T : class, IViewModel
{
	new T Content { get; }
}

public interface IRibbonPageGroup :
	INotifyPropertyChanged,
	IKeyTipNavigable,
	IScopeTemplated,
	INotifyDisposed,
	IVisibleAware,
	IVisiblePreferenceControllable,
	IEnablable
{
	string Caption { get; set; }

	ICommand CaptionCommand { get; set; }

	IViewModel Content { get; }

	string Name { get;  }

	SortOrder SortOrder { get; }

	bool PreferVisible { get; set; }

	bool ActualIsVisible { get; }
}
