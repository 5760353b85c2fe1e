/*
 * Code-behind for a ribbon toolbar user control that lets shared view code reach its data context
 * and dispatcher through interfaces. WPF's DataContextChanged is relayed to the IDataContextHost
 * event, and ribbon popup menus are cancelled as they open.
 */
using EvsaLix.UI.Controls;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.Views;

using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Ribbon;

using GongSolutions.Wpf.DragDrop;

using Microsoft.Xaml.Behaviors;

using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Humanizer;

namespace EvsaLix.UI.Shell
{
	public partial class RibbonToolbar : UserControl, IDataContextHost
	{

		/// <summary>
		/// Constructor.
		/// </summary>
		public RibbonToolbar()
		{
			InitializeComponent();
			// Attached in the constructor, so interface subscribers hear of every later data
			// context change.
			this.DataContextChanged += WhenHostDataContextChanges;
		}
		#region Internal Events

		/// <summary>
		/// Explicit implementation that stores subscribers in the private event. It is raised with
		/// this control as sender and EventArgs.Empty, so the old and new values are not passed on.
		/// </summary>
		event EventHandler IDataContextHost.DataContextChanged
		{
			add => InternalDataContextChange += value;
			remove => InternalDataContextChange -= value;
		}

#pragma warning disable CS8612 // Nullability of reference types in type of parameter doesn't match implicitly implemented member.

		private event EventHandler? InternalDataContextChange;

#pragma warning restore CS8612 // Nullability of reference types in type of parameter doesn't match implicitly implemented member.

		#endregion

		#region Event Handlers

		private void WhenHostDataContextChanges(object sender, DependencyPropertyChangedEventArgs e)
		{
			InternalDataContextChange?.Invoke(this, EventArgs.Empty);
		}

		private void WhenPopupMenuIsShowing(object sender, RibbonPopupMenuShowingEventArgs e)
		{
			// Cancelling stops the ribbon popup menu from opening.
			e.Cancel = true;
		}

		#endregion
	}

	public partial class RibbonToolbar: IDispatcherProtected {
		/// <summary>
		/// Writes go through the WPF DataContext property, so a set that changes the value also
		/// raises the interface event through the handler above.
		/// </summary>
		object? IDataContextHost.DataContext { get => DataContext; set => DataContext = value; }
		Dispatcher IDispatcherProtected.Dispatcher => Dispatcher;
	}


}
