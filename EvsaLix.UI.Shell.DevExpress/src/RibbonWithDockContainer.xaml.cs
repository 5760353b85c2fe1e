/*
 * Code-behind for a user control holding a ribbon with a dock container. It exposes its data
 * context, change notices and dispatcher through the shared host interfaces, and it cancels ribbon
 * popup menus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using EvsaLix.UI.Controls;
using EvsaLix.UI.Views;

using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Ribbon;

namespace EvsaLix.UI.Shell
{
	public partial class RibbonWithDockContainer : UserControl, IDataContextHost
	{

		/// <summary>
		/// Constructor.
		/// </summary>
		public RibbonWithDockContainer()
		{
			InitializeComponent();
			// Relays WPF data context changes from construction onward to subscribers of the
			// interface event.
			this.DataContextChanged += WhenHostDataContextChanges;
		}
		#region Internal Events

		/// <summary>
		/// Interface subscribers are kept in the private event. They receive this control as sender
		/// with EventArgs.Empty, not the changed values.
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
			// Cancelling suppresses the ribbon popup menu.
			e.Cancel = true;
		}

		#endregion
	}

	public partial class RibbonWithDockContainer : IDispatcherProtected
	{
		/// <summary>
		/// Setting through the interface writes the WPF property, so a real change raises
		/// DataContextChanged and then the interface event.
		/// </summary>
		object? IDataContextHost.DataContext { get => DataContext; set => DataContext = value; }
		System.Windows.Threading.Dispatcher IDispatcherProtected.Dispatcher => Dispatcher;
	}


}
