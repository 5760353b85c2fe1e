/*
 * Receives notice when a SmartLayoutPanel has loaded.
 */
namespace EvsaLix.UI.Shell.Dock
{
    public interface ISmartPanelListener
    {
        void PanelLoaded(SmartLayoutPanel panel);
    }
}
