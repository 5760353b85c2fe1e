// Stand-in for the Windows API Code Pack common file dialogs (Microsoft.WindowsAPICodePack.Dialogs):
// only the members that EvsaLix.UI.Shell calls. There is no shell dialog here: ShowDialog raises
// DialogOpening and reports Cancel, as when the user closes the dialog without choosing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None,
        Ok,
        Cancel,
    }

    public class CommonFileDialogFolderChangeEventArgs : CancelEventArgs
    {
        public CommonFileDialogFolderChangeEventArgs(string folder) => Folder = folder;

        public string Folder { get; }
    }

    /// <summary>Display name plus the extension patterns of a semicolon-separated list, as given.</summary>
    public class CommonFileDialogFilter
    {
        public CommonFileDialogFilter(string displayName, string extensionList)
        {
            DisplayName = displayName;
            Extensions = new Collection<string>(extensionList.Split(';').Select(e => e.Trim()).Where(e => e.Length > 0).ToList());
        }

        public string DisplayName { get; }

        public Collection<string> Extensions { get; }
    }

    public abstract class CommonFileDialog : IDisposable
    {
        private readonly List<string> _fileNames = new List<string>();

        public event EventHandler DialogOpening;
        /// <summary>
        /// None of these three events is ever raised here, since no dialog opens; the Code Pack
        /// raises them as the user browses.
        /// </summary>
        public event EventHandler FolderChanged;
        public event EventHandler<CommonFileDialogFolderChangeEventArgs> FolderChanging;
        public event EventHandler SelectionChanged;

        public bool AddToMostRecentlyUsedList { get; set; } = true;
        public bool AllowPropertyEditing { get; set; }
        public string DefaultDirectory { get; set; }
        public string DefaultExtension { get; set; }
        public string DefaultFileName { get; set; }
        public bool EnsureFileExists { get; set; }
        public bool EnsurePathExists { get; set; }
        public bool EnsureReadOnly { get; set; }
        public bool EnsureValidNames { get; set; }
        /// <summary>
        /// Always null here, because _fileNames is never filled; the Code Pack throws
        /// InvalidOperationException when no file name is available.
        /// </summary>
        public string FileName => _fileNames.FirstOrDefault();
        public Collection<CommonFileDialogFilter> Filters { get; } = new Collection<CommonFileDialogFilter>();
        public string InitialDirectory { get; set; }
        public bool NavigateToShortcut { get; set; } = true;
        public bool RestoreDirectory { get; set; }
        public CommonFileDialogFilter SelectedFilter { get; set; }
        public bool ShowHiddenItems { get; set; }
        public bool ShowPlacesList { get; set; } = true;
        public string Title { get; set; }

        protected IEnumerable<string> FileNameCollection => _fileNames;

        public CommonFileDialogResult ShowDialog()
        {
            DialogOpening?.Invoke(this, EventArgs.Empty);
            return CommonFileDialogResult.Cancel;
        }

        public void Dispose()
        {
        }
    }

    public sealed class CommonOpenFileDialog : CommonFileDialog
    {
        public bool AllowNonFileSystemItems { get; set; }
        public IEnumerable<string> FileNames => FileNameCollection;
        public bool IsFolderPicker { get; set; }
        public bool Multiselect { get; set; }
    }

    public sealed class CommonSaveFileDialog : CommonFileDialog
    {
        public bool AlwaysAppendDefaultExtension { get; set; }
        public bool CreatePrompt { get; set; }
        public bool OverwritePrompt { get; set; } = true;
    }
}
