/*
 * Common base of ribbon categories and pages: name, settable sort order, enabling, visibility and
 * change notification.
 */
using System.ComponentModel;

using EvsaLix.Extensions.ValueTypes;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Ribbon;

public interface IRibbonPageItem : IEnablable, IVisibleAware, INotifyPropertyChanged
{
	SortOrder SortOrder { get; set; }

	string Name { get;  }
}
