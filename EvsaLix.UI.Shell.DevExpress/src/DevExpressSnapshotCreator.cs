/*
 * Renders the parts of a DevExpress-based shell into PNG files, placing them in directories from
 * SnapshotCreator.GetSnapshotDirectory. Those parts are the dock workspaces, the ribbon with its
 * quick-access toolbar, the page header links and the status bar, each ribbon page, and the
 * backstage. SnapshotRibbon does most of the work: it renders the fixed parts first, then changes
 * the ribbon and backstage selection one step at a time. After each change it calls WaitForRender
 * so the dispatcher lays out and draws the new state before the render. Per-item images are named
 * from SnapshotCreator.GetNameOfDependencyObject plus a type suffix from GetItemSuffix.
 */
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using EvsaLix.UI.Shell.Dock;
using EvsaLix.UI.Themes;
using EvsaLix.UI.ViewModels.Backstage;

using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Ribbon.Internal;

using Humanizer;

namespace EvsaLix.UI.Shell;

public sealed partial class DevExpressSnapshotCreator
{
    private const string WORKSPACE_DIRECTORY_NAME = "workspace";
    private const string FULL_FILE_NAME = "full.png";
    private const string RIBBON_DIRECTORY_NAME = "ribbon";
    private const string BACKSTAGE_DIRECTORY_NAME = "backstage";
    private const string QUICK_ACCESS_DIRECTORY_NAME = "quick-access";
    private const string PAGE_HEADER_DIRECTORY_NAME = "page-header";
    private const string RIBBON_FILE_NAME = "full-ribbon.png";
    private const string QUICK_ACCESS_FILE_NAME = "quick-access.png";
    private const string PAGE_HEADER_FILE_NAME = "page-header.png";
    private const string PAGE_FILE_NAME = "full-page.png";
    private const string GROUP_FILE_NAME = "full-group.png";
    private const string STATUS_BAR_DIRECTORY_NAME = "status-bar";
    private const string STATUS_BAR_FILE_NAME = "status-bar-full.png";
    /// <summary>
    /// Looked up again on every read. When there is no current Application, or
    /// "PrimaryHueDarkBrush" is not a SolidColorBrush, the light theme background is used instead.
    /// </summary>
    private static Color QuickAccessBackgroundColor => System.Windows.Application.Current?.TryFindResource("PrimaryHueDarkBrush") is SolidColorBrush brush ? brush.Color : ThemeColors.LightBackgroundColor;
    /// <summary>
    /// Same lookup as QuickAccessBackgroundColor, but uses "PrimaryHueMidBrush" as the background
    /// for the page header links.
    /// </summary>
    private static Color PageHeadersBackgroundColor => System.Windows.Application.Current?.TryFindResource("PrimaryHueMidBrush") is SolidColorBrush brush ? brush.Color : ThemeColors.LightBackgroundColor;

    public static void SnapshotDock(SmartDockLayoutManager dock)
    {
        // Distinct keeps a panel that is found more than once in the visual tree from being
        // rendered twice into the same directory.
        var layoutPanels = dock.FindChildren<SmartLayoutPanel>().Distinct();

        foreach (var layoutPanel in layoutPanels)
        {
            SnapshotWorkspace(layoutPanel);
        }
    }

    public static void SnapshotRibbon(Window window, RibbonControl ribbon)
    {
        var ribbonDirectory = SnapshotCreator.GetSnapshotDirectory(RIBBON_DIRECTORY_NAME);

        // The full ribbon is rendered without a background color, unlike the sub-parts below,
        // which each get one.
        var ribbonBitmap = ribbon.RenderActualSize(300);
        ribbonBitmap?.SaveAsPng(Path.Combine(ribbonDirectory, RIBBON_FILE_NAME));

        // Quick-access images go into ribbon/quick-access, and only the first matching toolbar
        // inside the ribbon is rendered as a whole.
        var quickAccessDirectory = SnapshotCreator.GetSnapshotDirectory(RIBBON_DIRECTORY_NAME, QUICK_ACCESS_DIRECTORY_NAME);
        var quickAccessControl = ribbon.FindChildren<RibbonQuickAccessToolbarControl>().FirstOrDefault();

        if (quickAccessControl is not null)
        {
            var quickAccessBitmap = quickAccessControl.RenderActualSize(QuickAccessBackgroundColor, 300);
            quickAccessBitmap?.SaveAsPng(Path.Combine(quickAccessDirectory, QUICK_ACCESS_FILE_NAME));
        }

        SnapshotBarItems(quickAccessControl, quickAccessDirectory, QuickAccessBackgroundColor);

        var pageHeaderDirectory = SnapshotCreator.GetSnapshotDirectory(RIBBON_DIRECTORY_NAME, PAGE_HEADER_DIRECTORY_NAME);
        var pageHeaderControl = ribbon.FindChildren<RibbonPageHeaderLinksControl>().FirstOrDefault();

        if (pageHeaderControl is not null)
        {
            var pageHeaderBitmap = pageHeaderControl.RenderActualSize(PageHeadersBackgroundColor, 300);
            pageHeaderBitmap?.SaveAsPng(Path.Combine(pageHeaderDirectory, PAGE_HEADER_FILE_NAME));
        }

        SnapshotBarItems(pageHeaderControl, pageHeaderDirectory, PageHeadersBackgroundColor);

        var statusBarDirectory = SnapshotCreator.GetSnapshotDirectory(RIBBON_DIRECTORY_NAME, STATUS_BAR_DIRECTORY_NAME);
        // The status bar is searched for in the whole window, not in the ribbon.
        var statusBarControl = window.FindChildren<RibbonStatusBarControl>().FirstOrDefault();

        if (statusBarControl is not null)
        {
            var statusBarBitmap = statusBarControl.RenderActualSize(SnapshotCreator.BackgroundColor, 300);
            statusBarBitmap?.SaveAsPng(Path.Combine(statusBarDirectory, STATUS_BAR_FILE_NAME));
        }

        SnapshotBarItems(statusBarControl, statusBarDirectory, SnapshotCreator.BackgroundColor);

        foreach (var category in ribbon.Categories)
        {
            foreach (var page in category.Pages)
            {
                // Selecting each page in turn and then waiting makes the ribbon show that page
                // before SnapshotRibbonPage renders it. The nested loops visit every page of every
                // category.
                ribbon.SelectedPage = page;
                WaitForRender(ribbon);

                SnapshotRibbonPage(window, ribbon);
            }
        }

        // The backstage is handled last, after the page loop has finished changing the ribbon
        // selection.
        SnapshotBackstage(window, ribbon);
    }

    public static void SnapshotWorkspace(SmartLayoutPanel workspace)
    {
        // A closed panel produces no directory and no files.
        if (workspace.IsClosed)
        {
            return;
        }

        var contentId = workspace.BindableName;

        // BindableName becomes the subdirectory, so a panel named Editor ends up as
        // workspace/Editor/full.png.
        var workspacePageDirectory = SnapshotCreator.GetSnapshotDirectory(WORKSPACE_DIRECTORY_NAME, contentId);

        var workspaceRenderBitmap = workspace.RenderActualSize(SnapshotCreator.BackgroundColor, 300);

        workspaceRenderBitmap?.SaveAsPng(Path.Combine(workspacePageDirectory, FULL_FILE_NAME));

        // SnapshotAllFields receives the same directory, so its field images sit next to full.png.
        SnapshotCreator.SnapshotAllFields(workspace, workspacePageDirectory);
    }

    private static string GetItemSuffix(DependencyObject backstageItemControl)
    {
        // Used for any control that is neither a BackstageTabItem nor a BackstageButtonItem. For
        // example, a button whose GetNameOfDependencyObject result is Save is written as
        // "Save-button.png".
        var itemSuffix = "-control";

        if (backstageItemControl is BackstageTabItem)
        {
            itemSuffix = "-tab";
        }

        if (backstageItemControl is BackstageButtonItem)
        {
            itemSuffix = "-button";
        }

        return itemSuffix;
    }

    private static void SnapshotBackstage(Window window, RibbonControl ribbon)
    {
        // Only an application menu that is a BackstageViewControl is handled. With any other menu,
        // or none, the backstage is skipped entirely.
        if (ribbon.ApplicationMenu is not BackstageViewControl backstageControl)
        {
            return;
        }

        // The backstage has to be open and drawn before its tabs can be selected and rendered. It
        // is closed again at the end of this method.
        backstageControl.IsOpen = true;
        WaitForRender(backstageControl);

        var backstageDirectory = SnapshotCreator.GetSnapshotDirectory(BACKSTAGE_DIRECTORY_NAME);

        // The explicit cast in this foreach throws InvalidCastException if any tab is not a
        // BackstageTabItem.
        foreach (BackstageTabItem tabItem in backstageControl.Tabs)
        {
            backstageControl.SelectedTab = tabItem;
            WaitForRender(backstageControl);

            // String content is dehumanized, so "Recent files" becomes "RecentFiles". A grouped
            // tab view model supplies its Caption instead, and any other content falls back to
            // "default".
            var fileName = ((tabItem.Content as string)?.Dehumanize() ?? (tabItem.Content as BackstageGroupedTabItemViewModel)?.Caption.Dehumanize()) ?? "default";

            // A whole-window image goes into the root snapshot directory with a prefix such as
            // "backstage-RecentFiles-".
            SnapshotCreator.SnapshotWindow(window, SnapshotCreator.GetSnapshotDirectory(), $"backstage-{fileName}-");

            var directory = SnapshotCreator.GetSnapshotDirectory(BACKSTAGE_DIRECTORY_NAME, "tabs", fileName);
            var bitmap = backstageControl.RenderActualSize(300);
            bitmap?.SaveAsPng(Path.Combine(directory, FULL_FILE_NAME));

            // Only the first pane content control and its first ItemsControl are used. Without
            // them, content-full.png is not written.
            var contentControl = backstageControl.FindChildren<BackstageControlPaneContentControl>().FirstOrDefault();

            ItemsControl? itemControl = contentControl?.FindChildren<ItemsControl>().FirstOrDefault();

            if (itemControl is not null)
            {
                var ItemControlBitmap = itemControl.RenderActualSize(SnapshotCreator.BackgroundColor, 300);
                ItemControlBitmap?.SaveAsPng(Path.Combine(directory, "content-full.png"));
            }
        }

        // Runs after the tab loop, so the last tab is still selected. The quick-access color is
        // used as the background.
        SnapshotBackstageItems(backstageControl, backstageDirectory, QuickAccessBackgroundColor);

        backstageControl.IsOpen = false;
        WaitForRender(backstageControl);
    }

    private static void SnapshotBackstageItems(UIElement element, string outputDirectory, Color backgroundColor)
    {
        // Separators are excluded, so they get no image.
        var ribbonLinks = element.FindChildren<BackstageItemBase>().Where(l => l is not BackstageSeparatorItem);

        foreach (var ribbonItem in ribbonLinks)
        {
            var ribbonLinkBitmap = ribbonItem.RenderActualSize(backgroundColor, 300);

            ribbonLinkBitmap?.SaveAsPng(Path.Combine(outputDirectory, $"{SnapshotCreator.GetNameOfDependencyObject(ribbonItem)}{GetItemSuffix(ribbonItem)}.png"));
        }
    }

    private static void SnapshotBarItems(UIElement element, string outputDirectory, Color backgroundColor)
    {
        // Filtering looks at the link's item, so links to separators get no image.
        var ribbonLinks = element.FindChildren<LightweightBarItemLinkControl>().Where(l => l.Link.Item is not BarItemSeparator);

        foreach (var ribbonItem in ribbonLinks)
        {
            var ribbonLinkBitmap = ribbonItem.RenderActualSize(backgroundColor, 300);

            ribbonLinkBitmap?.SaveAsPng(Path.Combine(outputDirectory, $"{SnapshotCreator.GetNameOfDependencyObject(ribbonItem)}{GetItemSuffix(ribbonItem)}.png"));
        }
    }

    private static void WaitForRender(DispatcherObject dispatcherObject)
    {
        // Invoke is synchronous, and an empty delegate queued at ContextIdle runs only after
        // pending work of higher priority, such as layout and render. The call therefore returns
        // once the UI has caught up with the last change.
        dispatcherObject.Dispatcher.Invoke(static () => { }, DispatcherPriority.ContextIdle);
    }
}
