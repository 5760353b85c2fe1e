/*
 * A disposable ribbon with read-only collections of categories, pages, header items, quick-access
 * items and left and right status items, a selected page, and flags to hide header and
 * quick-access items. Because the collections are read-only to callers, items are added only
 * through the Add and GetOrAdd methods.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

using EvsaLix.Extensions;

namespace EvsaLix.UI.Ribbon
{
	public interface IRibbon : IDisposable, INotifyDisposed, INotifyPropertyChanged
	{
		ReadOnlyObservableCollection<IRibbonCategory> Categories { get; }

		bool HideHeaderItems { get; set; }

		bool HideQuickAccessItems { get; set; }

		ReadOnlyObservableCollection<IRibbonStatusItem> LeftStatusItems { get; }

		ReadOnlyObservableCollection<IRibbonItem> PageHeaderItems { get; }

		ReadOnlyObservableCollection<IRibbonPage> Pages { get; }

		ReadOnlyObservableCollection<IRibbonItem> QuickAccessItems { get; }

		ReadOnlyObservableCollection<IRibbonStatusItem> RightStatusItems { get; }

		IRibbonPage SelectedPage { get; set; }

		void AddHeaderItem(IRibbonItem item);

		void AddQuickAccessItem(IRibbonItem item);

		/// <summary>
		/// One method takes status items for both sides; the item carries its own Side.
		/// </summary>
		void AddStatusItem(IRibbonStatusItem item);

		IRibbonCategory GetOrAddCategory(IRibbonCategory category);

		/// <summary>
		/// The category is optional and defaults to null.
		/// </summary>
		IRibbonPage GetOrAddPage(IRibbonPage page, IRibbonCategory category = null);
	}
}
