/*
 * Holds another static catalogue of icon descriptors, one public read-only field per icon, set
 * once when the type is initialized. Each field passes its own name as the identifier and that
 * name plus "IconStyle" as the key. The class only supplies ready-made instances to callers and
 * contains no other logic.
 */
using System.Windows;

namespace EvsaLix.UI.Icons
{
    public static class ContentIcons
    {
        /// <summary>
        /// Blank is an ordinary entry with nothing special about it in this code. It builds "Blank"
        /// and "BlankIconStyle" the same way as every other field.
        /// </summary>
        public static readonly IconDescriptor Blank = new IconDescriptor("Blank", "BlankIconStyle");
        public static readonly IconDescriptor Font = new IconDescriptor("Font", "FontIconStyle");
        public static readonly IconDescriptor Add = new IconDescriptor("Add", "AddIconStyle");
        public static readonly IconDescriptor AddBox = new IconDescriptor("AddBox", "AddBoxIconStyle");
        public static readonly IconDescriptor AddCircle = new IconDescriptor("AddCircle", "AddCircleIconStyle");
        public static readonly IconDescriptor AddCircleOutline = new IconDescriptor("AddCircleOutline", "AddCircleOutlineIconStyle");
        public static readonly IconDescriptor Archive = new IconDescriptor("Archive", "ArchiveIconStyle");
        public static readonly IconDescriptor Backspace = new IconDescriptor("Backspace", "BackspaceIconStyle");
        public static readonly IconDescriptor Block = new IconDescriptor("Block", "BlockIconStyle");
        public static readonly IconDescriptor Clear = new IconDescriptor("Clear", "ClearIconStyle");
        /// <summary>
        /// Trace of the pattern for a longer name: "ClearCircleOutline" becomes the key
        /// "ClearCircleOutlineIconStyle". No separator is inserted between the name and the suffix.
        /// </summary>
        public static readonly IconDescriptor ClearCircleOutline = new IconDescriptor("ClearCircleOutline", "ClearCircleOutlineIconStyle");
        public static readonly IconDescriptor ContentCopy = new IconDescriptor("ContentCopy", "ContentCopyIconStyle");
        public static readonly IconDescriptor ContentCut = new IconDescriptor("ContentCut", "ContentCutIconStyle");
        public static readonly IconDescriptor ContentPaste = new IconDescriptor("ContentPaste", "ContentPasteIconStyle");
        public static readonly IconDescriptor Create = new IconDescriptor("Create", "CreateIconStyle");
        public static readonly IconDescriptor DeleteSweep = new IconDescriptor("DeleteSweep", "DeleteSweepIconStyle");
        public static readonly IconDescriptor Drafts = new IconDescriptor("Drafts", "DraftsIconStyle");
        public static readonly IconDescriptor FilterList = new IconDescriptor("FilterList", "FilterListIconStyle");
        public static readonly IconDescriptor Flag = new IconDescriptor("Flag", "FlagIconStyle");
        public static readonly IconDescriptor FontDownload = new IconDescriptor("FontDownload", "FontDownloadIconStyle");
        public static readonly IconDescriptor Forward = new IconDescriptor("Forward", "ForwardIconStyle");
        public static readonly IconDescriptor Gesture = new IconDescriptor("Gesture", "GestureIconStyle");
        public static readonly IconDescriptor Inbox = new IconDescriptor("Inbox", "InboxIconStyle");
        public static readonly IconDescriptor Link = new IconDescriptor("Link", "LinkIconStyle");
        public static readonly IconDescriptor LowPriority = new IconDescriptor("LowPriority", "LowPriorityIconStyle");
        public static readonly IconDescriptor Mail = new IconDescriptor("Mail", "MailIconStyle");
        /// <summary>
        /// The lowercase u is copied exactly, giving "Markunread" and "MarkunreadIconStyle".
        /// Changing the casing in only one of the two strings would break the match between
        /// identifier and key that every other field keeps.
        /// </summary>
        public static readonly IconDescriptor Markunread = new IconDescriptor("Markunread", "MarkunreadIconStyle");
        public static readonly IconDescriptor MoveToInbox = new IconDescriptor("MoveToInbox", "MoveToInboxIconStyle");
        public static readonly IconDescriptor NextWeek = new IconDescriptor("NextWeek", "NextWeekIconStyle");
        public static readonly IconDescriptor Redo = new IconDescriptor("Redo", "RedoIconStyle");
        public static readonly IconDescriptor Remove = new IconDescriptor("Remove", "RemoveIconStyle");
        public static readonly IconDescriptor RemoveCircle = new IconDescriptor("RemoveCircle", "RemoveCircleIconStyle");
        public static readonly IconDescriptor RemoveCircleOutline = new IconDescriptor("RemoveCircleOutline", "RemoveCircleOutlineIconStyle");
        public static readonly IconDescriptor Reply = new IconDescriptor("Reply", "ReplyIconStyle");
        public static readonly IconDescriptor ReplyAll = new IconDescriptor("ReplyAll", "ReplyAllIconStyle");
        public static readonly IconDescriptor Report = new IconDescriptor("Report", "ReportIconStyle");
        public static readonly IconDescriptor Save = new IconDescriptor("Save", "SaveIconStyle");
        public static readonly IconDescriptor SelectAll = new IconDescriptor("SelectAll", "SelectAllIconStyle");
        public static readonly IconDescriptor Send = new IconDescriptor("Send", "SendIconStyle");
        public static readonly IconDescriptor Sort = new IconDescriptor("Sort", "SortIconStyle");
        public static readonly IconDescriptor TextFormat = new IconDescriptor("TextFormat", "TextFormatIconStyle");
        public static readonly IconDescriptor Unarchive = new IconDescriptor("Unarchive", "UnarchiveIconStyle");
        public static readonly IconDescriptor Undo = new IconDescriptor("Undo", "UndoIconStyle");
        public static readonly IconDescriptor Weekend = new IconDescriptor("Weekend", "WeekendIconStyle");
        /// <summary>
        /// Even this short name follows the rule exactly, giving "Tmp" and "TmpIconStyle".
        /// </summary>
        public static readonly IconDescriptor Tmp = new IconDescriptor("Tmp", "TmpIconStyle");
    }
}
