/*
 * Fixes the window at 500 units wide with height sized to content; it is not resizable and is
 * shown in the taskbar.
 */
using System.Windows;
using EvsaLix.Composition;

namespace MotionUtility.UI.Composition
{
	public sealed class WindowInitializer : IWpfWindowInitializer
	{
		public void Initialize(Window window)
		{
			window.ShowInTaskbar = true;
			window.SizeToContent = SizeToContent.Height;
			window.Width = 500;
			window.ResizeMode = ResizeMode.NoResize;
		}
	}
}
