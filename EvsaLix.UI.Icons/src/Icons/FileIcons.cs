/*
 * Lists the file, folder and cloud icons as static read-only IconDescriptor fields. Each is built
 * once at type initialisation from its own identifier and that identifier plus IconStyle. No field
 * depends on another, so entries may be added or reordered freely.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvsaLix.UI.Icons
{
    public static class FileIcons
    {
        /// <summary>
        /// FileCsv and FilePdf come before the alphabetical run; order has no effect, as each
        /// initialiser is self-contained.
        /// </summary>
        public static readonly IconDescriptor FileCsv = new IconDescriptor(nameof(FileCsv), nameof(FileCsv) + "IconStyle");
        public static readonly IconDescriptor FilePdf = new IconDescriptor(nameof(FilePdf), nameof(FilePdf) + "IconStyle");
        public static readonly IconDescriptor Attachment = new IconDescriptor(nameof(Attachment), nameof(Attachment) + "IconStyle");
        /// <summary>
        /// The seven Cloud entries are distinct fields; CloudQueue yields CloudQueueIconStyle.
        /// </summary>
        public static readonly IconDescriptor Cloud = new IconDescriptor(nameof(Cloud), nameof(Cloud) + "IconStyle");
        public static readonly IconDescriptor CloudCircle = new IconDescriptor(nameof(CloudCircle), nameof(CloudCircle) + "IconStyle");
        public static readonly IconDescriptor CloudDone = new IconDescriptor(nameof(CloudDone), nameof(CloudDone) + "IconStyle");
        public static readonly IconDescriptor CloudDownload = new IconDescriptor(nameof(CloudDownload), nameof(CloudDownload) + "IconStyle");
        public static readonly IconDescriptor CloudOff = new IconDescriptor(nameof(CloudOff), nameof(CloudOff) + "IconStyle");
        public static readonly IconDescriptor CloudQueue = new IconDescriptor(nameof(CloudQueue), nameof(CloudQueue) + "IconStyle");
        public static readonly IconDescriptor CloudUpload = new IconDescriptor(nameof(CloudUpload), nameof(CloudUpload) + "IconStyle");
        public static readonly IconDescriptor CreateNewFolder = new IconDescriptor(nameof(CreateNewFolder), nameof(CreateNewFolder) + "IconStyle");
        /// <summary>
        /// Inside this class the simple name File binds to this field, so nameof(File) yields File
        /// and the second string is FileIconStyle.
        /// </summary>
        public static readonly IconDescriptor File = new IconDescriptor(nameof(File), nameof(File) + "IconStyle");
        public static readonly IconDescriptor FileDownload = new IconDescriptor(nameof(FileDownload), nameof(FileDownload) + "IconStyle");
        public static readonly IconDescriptor FileUpload = new IconDescriptor(nameof(FileUpload), nameof(FileUpload) + "IconStyle");
        public static readonly IconDescriptor Folder = new IconDescriptor(nameof(Folder), nameof(Folder) + "IconStyle");
        public static readonly IconDescriptor FolderOpen = new IconDescriptor(nameof(FolderOpen), nameof(FolderOpen) + "IconStyle");
        public static readonly IconDescriptor FolderShared = new IconDescriptor(nameof(FolderShared), nameof(FolderShared) + "IconStyle");
    }
}
