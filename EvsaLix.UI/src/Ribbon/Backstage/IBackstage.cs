/*
 * A backstage menu holding a read-only collection of items, a selected tab and a settable selected
 * index; items change only through GetOrAddItem and RemoveItem, and GetOrAddItem returns an item
 * of the caller's type.
 */
using System.Collections.ObjectModel;

namespace EvsaLix.UI.Ribbon.Backstage;

public interface IBackstage
{
	#region Properties
	bool IsEnabled { get; set; }

	bool IsOpen { get; set; }

	ReadOnlyObservableCollection<IBackstageItem> Items { get; }

	IBackstageItem SelectedTab { get; }

	int SelectedTabIndex { get; set; }
	#endregion

	#region Methods
	T GetOrAddItem<T>(T item) where T : class, IBackstageItem;

	void RemoveItem(IBackstageItem item);
	#endregion
}
