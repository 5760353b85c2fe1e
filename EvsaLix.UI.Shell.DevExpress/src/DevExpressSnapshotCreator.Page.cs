using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using DevExpress.Xpf.Ribbon;

using Humanizer;

namespace EvsaLix.UI.Shell;

public sealed partial class DevExpressSnapshotCreator
{
    /// <summary>
    /// Writes the window with the selected page shown, the ribbon with that page, and each of the
    /// page's groups with its bar items, under a folder named after the page caption.
    /// </summary>
    private static void SnapshotRibbonPage(Window window, RibbonControl ribbon)
    {
        var pageName = (ribbon.SelectedPage?.Caption as string)?.Dehumanize() ?? "default";

        SnapshotCreator.SnapshotWindow(window, SnapshotCreator.GetSnapshotDirectory(), $"ribbon-{pageName}-");

        var pageDirectory = SnapshotCreator.GetSnapshotDirectory(RIBBON_DIRECTORY_NAME, pageName);
        ribbon.RenderActualSize(300)?.SaveAsPng(Path.Combine(pageDirectory, PAGE_FILE_NAME));

        foreach (var group in ribbon.FindChildren<RibbonPageGroupControl>())
        {
            var groupDirectory = SnapshotCreator.GetSnapshotDirectory(RIBBON_DIRECTORY_NAME, pageName, SnapshotCreator.GetNameOfDependencyObject(group));
            group.RenderActualSize(SnapshotCreator.BackgroundColor, 300)?.SaveAsPng(Path.Combine(groupDirectory, GROUP_FILE_NAME));

            SnapshotBarItems(group, groupDirectory, SnapshotCreator.BackgroundColor);
        }
    }
}
