/*
 * Sets the shell's title text when the framework attaches this to the window.
 */
using EvsaLix.UI.Views;

namespace MotionUtility.UI.Composition
{
	public sealed class WindowConfigurer : IWindowAttachment
	{
		public void AttachToWindow(IShell shell)
		{
			shell.SetTitle("BeamSquared® Motion Utility");
		}
	}
}
