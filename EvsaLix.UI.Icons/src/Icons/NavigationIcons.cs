/*
 * Provides 27 shared IconDescriptor instances. Each is built from a name string and a second
 * string that is that name followed by IconStyle.
 */
namespace EvsaLix.UI.Icons;

/// <summary>
/// The class is static, so it has no instances. Its fields are created together when the class is
/// first used and are read as NavigationIcons.Close and so on.
/// </summary>
public static class NavigationIcons
{
    /// <summary>
    /// Both arguments are literals rather than nameof, so renaming a field changes neither string.
    /// The @ prefix has no effect, because none of the names contains a backslash or a quote.
    /// </summary>
    public static readonly IconDescriptor Apps = new IconDescriptor(@"Apps", "AppsIconStyle");
    public static readonly IconDescriptor ArrowBack = new IconDescriptor(@"ArrowBack", "ArrowBackIconStyle");
    public static readonly IconDescriptor ArrowDownward = new IconDescriptor(@"ArrowDownward", "ArrowDownwardIconStyle");
    public static readonly IconDescriptor ArrowDropDown = new IconDescriptor(@"ArrowDropDown", "ArrowDropDownIconStyle");
    public static readonly IconDescriptor ArrowDropDownCircle = new IconDescriptor(@"ArrowDropDownCircle", "ArrowDropDownCircleIconStyle");
    public static readonly IconDescriptor ArrowDropUp = new IconDescriptor(@"ArrowDropUp", "ArrowDropUpIconStyle");
    public static readonly IconDescriptor ArrowForward = new IconDescriptor(@"ArrowForward", "ArrowForwardIconStyle");
    public static readonly IconDescriptor ArrowUpward = new IconDescriptor(@"ArrowUpward", "ArrowUpwardIconStyle");
    /// <summary>
    /// The fields are in alphabetical order of name.
    /// </summary>
    public static readonly IconDescriptor Cancel = new IconDescriptor(@"Cancel", "CancelIconStyle");
    public static readonly IconDescriptor Check = new IconDescriptor(@"Check", "CheckIconStyle");
    public static readonly IconDescriptor ChevronLeft = new IconDescriptor(@"ChevronLeft", "ChevronLeftIconStyle");
    public static readonly IconDescriptor ChevronRight = new IconDescriptor(@"ChevronRight", "ChevronRightIconStyle");
    public static readonly IconDescriptor Close = new IconDescriptor(@"Close", "CloseIconStyle");
    public static readonly IconDescriptor ExpandLess = new IconDescriptor(@"ExpandLess", "ExpandLessIconStyle");
    public static readonly IconDescriptor ExpandMore = new IconDescriptor(@"ExpandMore", "ExpandMoreIconStyle");
    public static readonly IconDescriptor FirstPage = new IconDescriptor(@"FirstPage", "FirstPageIconStyle");
    public static readonly IconDescriptor Fullscreen = new IconDescriptor(@"Fullscreen", "FullscreenIconStyle");
    public static readonly IconDescriptor FullscreenExit = new IconDescriptor(@"FullscreenExit", "FullscreenExitIconStyle");
    public static readonly IconDescriptor LastPage = new IconDescriptor(@"LastPage", "LastPageIconStyle");
    public static readonly IconDescriptor Menu = new IconDescriptor(@"Menu", "MenuIconStyle");
    /// <summary>
    /// MoreHoriz and MoreVert are separate descriptors with distinct strings. The More entry in
    /// NotificationIcons is a third, unrelated descriptor.
    /// </summary>
    public static readonly IconDescriptor MoreHoriz = new IconDescriptor(@"MoreHoriz", "MoreHorizIconStyle");
    public static readonly IconDescriptor MoreVert = new IconDescriptor(@"MoreVert", "MoreVertIconStyle");
    public static readonly IconDescriptor Refresh = new IconDescriptor(@"Refresh", "RefreshIconStyle");
    public static readonly IconDescriptor SubdirectoryArrowLeft = new IconDescriptor(@"SubdirectoryArrowLeft", "SubdirectoryArrowLeftIconStyle");
    public static readonly IconDescriptor SubdirectoryArrowRight = new IconDescriptor(@"SubdirectoryArrowRight", "SubdirectoryArrowRightIconStyle");
    public static readonly IconDescriptor UnfoldLess = new IconDescriptor(@"UnfoldLess", "UnfoldLessIconStyle");
    public static readonly IconDescriptor UnfoldMore = new IconDescriptor(@"UnfoldMore", "UnfoldMoreIconStyle");
}
