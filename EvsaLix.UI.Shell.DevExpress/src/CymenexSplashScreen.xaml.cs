/*
 * Code-behind for a DevExpress splash screen window that loads its XAML.
 */
using DevExpress.Xpf.Core;


namespace EvsaLix.UI.Shell
{
	public partial class CymenexSplashScreen : SplashScreenWindow
	{
		public CymenexSplashScreen()
		{
			InitializeComponent();
		}
	}
}
