/*
 * Closes the backstage on Escape while it is open and marks the key handled, then still calls the
 * base handler.
 */
using DevExpress.Xpf.Ribbon;
using System.Windows.Input;

namespace EvsaLix.UI.Shell.Ribbon;

public class SmartBackstageViewControl : BackstageViewControl
{
    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
        if (e.Key == Key.Escape && this.IsOpen)
        {
            this.Close();
            e.Handled = true;
        }

        base.OnPreviewKeyDown(e);
    }
}
