/*
 * Declares the editing and formatting icon set as static read-only IconDescriptor fields, one per
 * glyph. All are created during type initialisation and shared as single instances afterwards.
 * Each initialiser feeds its own field identifier through nameof twice, bare and with IconStyle
 * appended, so renaming a field renames both strings with it. The fields are independent, so their
 * order in the file has no effect on the result.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvsaLix.UI.Icons
{
    /// <summary>
    /// A static class with fields only: callers read EditorIcons.FormatBold and the like directly,
    /// and the runtime has initialised every field by the time the first is read.
    /// </summary>
    public static class EditorIcons
    {
        /// <summary>
        /// Worked case: nameof(AttachFile) becomes AttachFile at compile time, so the descriptor
        /// gets AttachFile and AttachFileIconStyle.
        /// </summary>
        public static readonly IconDescriptor AttachFile = new IconDescriptor(nameof(AttachFile), nameof(AttachFile) + "IconStyle");
        /// <summary>
        /// Entries that share a prefix, such as AttachFile and AttachMoney, still yield distinct
        /// strings because the whole identifier is used, not just the prefix.
        /// </summary>
        public static readonly IconDescriptor AttachMoney = new IconDescriptor(nameof(AttachMoney), nameof(AttachMoney) + "IconStyle");
        /// <summary>
        /// The border group has twelve entries. BorderStyle yields BorderStyleIconStyle: the suffix
        /// is appended even though the name itself already ends in Style.
        /// </summary>
        public static readonly IconDescriptor BorderAll = new IconDescriptor(nameof(BorderAll), nameof(BorderAll) + "IconStyle");
        public static readonly IconDescriptor BorderBottom = new IconDescriptor(nameof(BorderBottom), nameof(BorderBottom) + "IconStyle");
        public static readonly IconDescriptor BorderClear = new IconDescriptor(nameof(BorderClear), nameof(BorderClear) + "IconStyle");
        public static readonly IconDescriptor BorderColor = new IconDescriptor(nameof(BorderColor), nameof(BorderColor) + "IconStyle");
        public static readonly IconDescriptor BorderHorizontal = new IconDescriptor(nameof(BorderHorizontal), nameof(BorderHorizontal) + "IconStyle");
        public static readonly IconDescriptor BorderInner = new IconDescriptor(nameof(BorderInner), nameof(BorderInner) + "IconStyle");
        public static readonly IconDescriptor BorderLeft = new IconDescriptor(nameof(BorderLeft), nameof(BorderLeft) + "IconStyle");
        public static readonly IconDescriptor BorderOuter = new IconDescriptor(nameof(BorderOuter), nameof(BorderOuter) + "IconStyle");
        public static readonly IconDescriptor BorderRight = new IconDescriptor(nameof(BorderRight), nameof(BorderRight) + "IconStyle");
        public static readonly IconDescriptor BorderStyle = new IconDescriptor(nameof(BorderStyle), nameof(BorderStyle) + "IconStyle");
        public static readonly IconDescriptor BorderTop = new IconDescriptor(nameof(BorderTop), nameof(BorderTop) + "IconStyle");
        public static readonly IconDescriptor BorderVertical = new IconDescriptor(nameof(BorderVertical), nameof(BorderVertical) + "IconStyle");
        public static readonly IconDescriptor BubbleChart = new IconDescriptor(nameof(BubbleChart), nameof(BubbleChart) + "IconStyle");
        public static readonly IconDescriptor DragHandle = new IconDescriptor(nameof(DragHandle), nameof(DragHandle) + "IconStyle");
        /// <summary>
        /// The four alignment entries sit in alphabetical place before the other Format fields.
        /// Order is cosmetic only, since no initialiser reads another field.
        /// </summary>
        public static readonly IconDescriptor FormatAlignCenter = new IconDescriptor(nameof(FormatAlignCenter), nameof(FormatAlignCenter) + "IconStyle");
        public static readonly IconDescriptor FormatAlignJustify = new IconDescriptor(nameof(FormatAlignJustify), nameof(FormatAlignJustify) + "IconStyle");
        public static readonly IconDescriptor FormatAlignLeft = new IconDescriptor(nameof(FormatAlignLeft), nameof(FormatAlignLeft) + "IconStyle");
        public static readonly IconDescriptor FormatAlignRight = new IconDescriptor(nameof(FormatAlignRight), nameof(FormatAlignRight) + "IconStyle");
        public static readonly IconDescriptor FormatBold = new IconDescriptor(nameof(FormatBold), nameof(FormatBold) + "IconStyle");
        public static readonly IconDescriptor FormatClear = new IconDescriptor(nameof(FormatClear), nameof(FormatClear) + "IconStyle");
        /// <summary>
        /// FormatColorFill, FormatColorReset and FormatColorText are separate descriptors. Nothing
        /// here associates a brush or colour with them, since each constructor call receives only
        /// the two strings.
        /// </summary>
        public static readonly IconDescriptor FormatColorFill = new IconDescriptor(nameof(FormatColorFill), nameof(FormatColorFill) + "IconStyle");
        public static readonly IconDescriptor FormatColorReset = new IconDescriptor(nameof(FormatColorReset), nameof(FormatColorReset) + "IconStyle");
        public static readonly IconDescriptor FormatColorText = new IconDescriptor(nameof(FormatColorText), nameof(FormatColorText) + "IconStyle");
        public static readonly IconDescriptor FormatIndentDecrease = new IconDescriptor(nameof(FormatIndentDecrease), nameof(FormatIndentDecrease) + "IconStyle");
        public static readonly IconDescriptor FormatIndentIncrease = new IconDescriptor(nameof(FormatIndentIncrease), nameof(FormatIndentIncrease) + "IconStyle");
        public static readonly IconDescriptor FormatItalic = new IconDescriptor(nameof(FormatItalic), nameof(FormatItalic) + "IconStyle");
        /// <summary>
        /// Line spacing and the two list styles follow; FormatListNumbered yields
        /// FormatListNumberedIconStyle.
        /// </summary>
        public static readonly IconDescriptor FormatLineSpacing = new IconDescriptor(nameof(FormatLineSpacing), nameof(FormatLineSpacing) + "IconStyle");
        public static readonly IconDescriptor FormatListBulleted = new IconDescriptor(nameof(FormatListBulleted), nameof(FormatListBulleted) + "IconStyle");
        public static readonly IconDescriptor FormatListNumbered = new IconDescriptor(nameof(FormatListNumbered), nameof(FormatListNumbered) + "IconStyle");
        public static readonly IconDescriptor FormatPaint = new IconDescriptor(nameof(FormatPaint), nameof(FormatPaint) + "IconStyle");
        public static readonly IconDescriptor FormatQuote = new IconDescriptor(nameof(FormatQuote), nameof(FormatQuote) + "IconStyle");
        public static readonly IconDescriptor FormatShapes = new IconDescriptor(nameof(FormatShapes), nameof(FormatShapes) + "IconStyle");
        public static readonly IconDescriptor FormatSize = new IconDescriptor(nameof(FormatSize), nameof(FormatSize) + "IconStyle");
        public static readonly IconDescriptor FormatStrikethrough = new IconDescriptor(nameof(FormatStrikethrough), nameof(FormatStrikethrough) + "IconStyle");
        /// <summary>
        /// The LToR and RToL pair differ only in the letters around To, so their strings are
        /// FormatTextdirectionLToRIconStyle and FormatTextdirectionRToLIconStyle. Keep the
        /// capitalisation exactly as declared when typing either name, since identifiers are
        /// case-sensitive.
        /// </summary>
        public static readonly IconDescriptor FormatTextdirectionLToR = new IconDescriptor(nameof(FormatTextdirectionLToR), nameof(FormatTextdirectionLToR) + "IconStyle");
        public static readonly IconDescriptor FormatTextdirectionRToL = new IconDescriptor(nameof(FormatTextdirectionRToL), nameof(FormatTextdirectionRToL) + "IconStyle");
        public static readonly IconDescriptor FormatUnderlined = new IconDescriptor(nameof(FormatUnderlined), nameof(FormatUnderlined) + "IconStyle");
        /// <summary>
        /// Functions and Highlight sit between the Format and Insert groups. Like every entry, they
        /// take the field name as given, so Functions yields FunctionsIconStyle.
        /// </summary>
        public static readonly IconDescriptor Functions = new IconDescriptor(nameof(Functions), nameof(Functions) + "IconStyle");
        public static readonly IconDescriptor Highlight = new IconDescriptor(nameof(Highlight), nameof(Highlight) + "IconStyle");
        /// <summary>
        /// Seven Insert entries follow one another; each is a plain glyph descriptor with no link
        /// to the others.
        /// </summary>
        public static readonly IconDescriptor InsertChart = new IconDescriptor(nameof(InsertChart), nameof(InsertChart) + "IconStyle");
        public static readonly IconDescriptor InsertComment = new IconDescriptor(nameof(InsertComment), nameof(InsertComment) + "IconStyle");
        public static readonly IconDescriptor InsertDriveFile = new IconDescriptor(nameof(InsertDriveFile), nameof(InsertDriveFile) + "IconStyle");
        public static readonly IconDescriptor InsertEmoticon = new IconDescriptor(nameof(InsertEmoticon), nameof(InsertEmoticon) + "IconStyle");
        public static readonly IconDescriptor InsertInvitation = new IconDescriptor(nameof(InsertInvitation), nameof(InsertInvitation) + "IconStyle");
        public static readonly IconDescriptor InsertLink = new IconDescriptor(nameof(InsertLink), nameof(InsertLink) + "IconStyle");
        public static readonly IconDescriptor InsertPhoto = new IconDescriptor(nameof(InsertPhoto), nameof(InsertPhoto) + "IconStyle");
        public static readonly IconDescriptor LinearScale = new IconDescriptor(nameof(LinearScale), nameof(LinearScale) + "IconStyle");
        public static readonly IconDescriptor MergeType = new IconDescriptor(nameof(MergeType), nameof(MergeType) + "IconStyle");
        /// <summary>
        /// ModeComment and ModeEdit share the Mode prefix but are independent fields, e.g.
        /// ModeEditIconStyle.
        /// </summary>
        public static readonly IconDescriptor ModeComment = new IconDescriptor(nameof(ModeComment), nameof(ModeComment) + "IconStyle");
        public static readonly IconDescriptor ModeEdit = new IconDescriptor(nameof(ModeEdit), nameof(ModeEdit) + "IconStyle");
        /// <summary>
        /// MonetizationOn sorts before MoneyOff by identifier; both still produce their own
        /// strings.
        /// </summary>
        public static readonly IconDescriptor MonetizationOn = new IconDescriptor(nameof(MonetizationOn), nameof(MonetizationOn) + "IconStyle");
        public static readonly IconDescriptor MoneyOff = new IconDescriptor(nameof(MoneyOff), nameof(MoneyOff) + "IconStyle");
        /// <summary>
        /// Chart entries sit in alphabetical position rather than in one group: BubbleChart,
        /// InsertChart, MultilineChart, PieChart, PieChartOutlined and ShowChart.
        /// </summary>
        public static readonly IconDescriptor MultilineChart = new IconDescriptor(nameof(MultilineChart), nameof(MultilineChart) + "IconStyle");
        public static readonly IconDescriptor PieChart = new IconDescriptor(nameof(PieChart), nameof(PieChart) + "IconStyle");
        public static readonly IconDescriptor PieChartOutlined = new IconDescriptor(nameof(PieChartOutlined), nameof(PieChartOutlined) + "IconStyle");
        /// <summary>
        /// Publish, ShortText, SpaceBar, TextFields and Title are single glyphs with no variant
        /// fields.
        /// </summary>
        public static readonly IconDescriptor Publish = new IconDescriptor(nameof(Publish), nameof(Publish) + "IconStyle");
        public static readonly IconDescriptor ShortText = new IconDescriptor(nameof(ShortText), nameof(ShortText) + "IconStyle");
        public static readonly IconDescriptor ShowChart = new IconDescriptor(nameof(ShowChart), nameof(ShowChart) + "IconStyle");
        public static readonly IconDescriptor SpaceBar = new IconDescriptor(nameof(SpaceBar), nameof(SpaceBar) + "IconStyle");
        /// <summary>
        /// StrikethroughS is a separate field from FormatStrikethrough above, with its own strings,
        /// StrikethroughSIconStyle among them.
        /// </summary>
        public static readonly IconDescriptor StrikethroughS = new IconDescriptor(nameof(StrikethroughS), nameof(StrikethroughS) + "IconStyle");
        public static readonly IconDescriptor TextFields = new IconDescriptor(nameof(TextFields), nameof(TextFields) + "IconStyle");
        public static readonly IconDescriptor Title = new IconDescriptor(nameof(Title), nameof(Title) + "IconStyle");
        /// <summary>
        /// The three vertical alignment entries mirror the four FormatAlign ones in naming only;
        /// nothing connects the two sets in code.
        /// </summary>
        public static readonly IconDescriptor VerticalAlignBottom = new IconDescriptor(nameof(VerticalAlignBottom), nameof(VerticalAlignBottom) + "IconStyle");
        public static readonly IconDescriptor VerticalAlignCenter = new IconDescriptor(nameof(VerticalAlignCenter), nameof(VerticalAlignCenter) + "IconStyle");
        public static readonly IconDescriptor VerticalAlignTop = new IconDescriptor(nameof(VerticalAlignTop), nameof(VerticalAlignTop) + "IconStyle");
        /// <summary>
        /// Last entry: a new icon needs only one more line of this shape, with the nameof operand
        /// matching the new field name.
        /// </summary>
        public static readonly IconDescriptor WrapText = new IconDescriptor(nameof(WrapText), nameof(WrapText) + "IconStyle");
    }
}
