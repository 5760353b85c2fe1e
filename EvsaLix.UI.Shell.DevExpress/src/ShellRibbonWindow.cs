namespace EvsaLix.UI.Shell
{
    /// <summary>
    /// Shell window that shows the window view model's content, the ribbon host, as a
    /// <see cref="RibbonWithDockContainer"/>.
    /// </summary>
    public class ShellRibbonWindow : ShellWindow
    {
        public ShellRibbonWindow() : base(typeof(RibbonWithDockContainer))
        {
        }
    }
}
