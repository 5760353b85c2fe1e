namespace EvsaLix.UI.Shell
{
    /// <summary>
    /// Shell window that shows the window view model's content, the ribbon host, as a
    /// <see cref="RibbonToolbar"/>.
    /// </summary>
    public class ShellToolBarWindow : ShellWindow
    {
        public ShellToolBarWindow() : base(typeof(RibbonToolbar))
        {
        }
    }
}
