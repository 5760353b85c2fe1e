using System.ComponentModel;
using System.Windows.Media;

using EvsaLix.Extensions;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Ribbon
{
	/// <summary>
	/// Coloured group of ribbon pages, kept in the ribbon it belongs to.
	/// </summary>
	public interface IRibbonCategory : IRibbonPageItem, IEnablable, INotifyPropertyChanged, IDisposable, INotifyDisposed
	{
		#region Properties
		string Caption { get; set; }

		/// <summary>
		///     Gets or sets a value indicating whether the category tab should be
		///     automatically hidden if all of the pages within the category are hidden.
		///     Hidden is not the same as collapsed on a tab. Hidden is a tab that is not
		///     visible at all.
		/// </summary>
		/// <value> True if hide if no pages are visible, false if not. </value>
		bool HideIfNoPagesAreVisible { get; set; }

		IReadOnlyList<IRibbonPage> Pages { get; }
		#endregion

		#region Methods
		/// <summary>
		/// Returns the page already in the category if there is one, so use the result.
		/// </summary>
		IRibbonPage GetOrAddPage(IRibbonPage page);

		void RemovePage(IRibbonPage page);
		#endregion

		#region Other Properties
		IRibbon Ribbon { get; }

		Color Color { get; set; }

		Color Foreground { get; set; }
		#endregion
	}
}
