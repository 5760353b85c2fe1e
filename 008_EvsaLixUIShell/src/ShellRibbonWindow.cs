using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace EvsaLix.UI.Shell
{
    /// <summary>
    /// Shell window that shows the window view model's content, the ribbon host, as a
    /// <see cref="RibbonWithDockContainer"/>.
    /// </summary>
    public class ShellRibbonWindow : ShellWindow
    {
        public ShellRibbonWindow()
        {
            ContentHost.SetBinding(ContentControl.ContentProperty, new Binding(nameof(ViewModels.WindowViewModel.Content)));
            ContentHost.ContentTemplate = new DataTemplate { VisualTree = new FrameworkElementFactory(typeof(RibbonWithDockContainer)) };
        }
    }
}
