/*
 * Adapts the Windows API Code Pack save-file dialog to ISaveFileBrowser. Properties mostly pass
 * straight through to the dialog. Filters and the requested selected filter are held here and
 * applied only when Show runs. Show rebuilds the dialog filters, or adds an all-files fallback
 * when there are none. It overwrites the default extension from the first filter, chooses the
 * filter to preselect by matching extension sequences, shows the dialog on the main thread and
 * maps the outcome.
 */
#nullable enable
using System.Collections.Generic;
using Microsoft.WindowsAPICodePack.Dialogs;
using EvsaLix.Extensions;
using System.Linq;
using EvsaLix.UI.UserInput;

namespace EvsaLix.UI.Shell.UserInput
{
    public sealed class WindowsSaveFileBrowser : ISaveFileBrowser
    {
        private readonly CommonSaveFileDialog _dialog;
        /// <summary>
        /// Stores the filter requested through the SelectedFilter setter. It is consumed only in
        /// Show.
        /// </summary>
        private FileFilter? _selectedFilter;

        public WindowsSaveFileBrowser()
        {
            _dialog = new CommonSaveFileDialog();
            Filters = new List<FileFilter>();
        }

        /// <summary>
        /// Reading this reports what the dialog currently has selected. That value is translated to
        /// the first Filters entry whose ExtensionMatches equal the dialog filter's Extensions in
        /// the same order; if there is no dialog filter or no match, the result is null. It does
        /// not echo the value last set.
        /// </summary>
        public FileFilter? SelectedFilter
        {
            get
            {
                var currentFilter = _dialog.SelectedFilter;

                if (currentFilter == null)
                {
                    return null;
                }
                else
                {
                    var resultFilter = Filters.FirstOrDefault(f =>
                            currentFilter.Extensions.SequenceEqual(f.ExtensionMatches));

                    return resultFilter;
                }
            }
            set => _selectedFilter = value;
        }

        public bool AlwaysAppendDefaultExtension
        {
            get => _dialog.AlwaysAppendDefaultExtension;
            set => _dialog.AlwaysAppendDefaultExtension = value;
        }

        public string DefaultDirectory
        {
            get => _dialog.DefaultDirectory;
            set => _dialog.DefaultDirectory = value;
        }

        public string DefaultExtension
        {
            get => _dialog.DefaultExtension;
            set => _dialog.DefaultExtension = value;
        }

        public string DefaultFileName
        {
            get => _dialog.DefaultFileName;
            set => _dialog.DefaultFileName = value;
        }

        public bool EnsureFileExists
        {
            get => _dialog.EnsureFileExists;
            set => _dialog.EnsureFileExists = value;
        }

        public bool EnsureValidNames
        {
            get => _dialog.EnsureValidNames;
            set => _dialog.EnsureValidNames = value;
        }

       public string FileName => _dialog.FileName;
        public IList<FileFilter> Filters { get; }
        public string InitialDirectory
        {
            get => _dialog.InitialDirectory;
            set => _dialog.InitialDirectory = value;
        }

        /// <summary>
        /// This maps to the dialog's CreatePrompt option under a different name.
        /// </summary>
        public bool PromptToCreate
        {
            get => _dialog.CreatePrompt;
            set => _dialog.CreatePrompt = value;
        }

        /// <summary>
        /// This maps to the dialog's OverwritePrompt option under a different name.
        /// </summary>
        public bool PromptToOverwrite
        {
            get => _dialog.OverwritePrompt;
            set => _dialog.OverwritePrompt = value;
        }

        public bool ShowHiddenItems
        {
            get => _dialog.ShowHiddenItems;
            set => _dialog.ShowHiddenItems = value;
        }

        public string Title
        {
            get => _dialog.Title;
            set => _dialog.Title = value;
        }

        public void Dispose()
        {
            _dialog.Dispose();
        }

        public FileBrowserResult Show()
        {
            // The dialog's filters are cleared on every call so that showing the same browser
            // twice does not duplicate them.
            _dialog.Filters.Clear();
            
            foreach (var filter in Filters)
            {
                _dialog.Filters.Add(new CommonFileDialogFilter(filter.FilterName, filter.ExtensionList));
            }

            if (Filters.Count == 0)
            {
                _dialog.Filters.Add(new CommonFileDialogFilter(SPResource.AllFiles, "*.*"));
            }
            else
            {
                // Whenever Filters is non-empty, this replaces any DefaultExtension the caller set
                // with the first extension of the first filter. That filter must yield at least
                // one extension, or the indexer throws.
                _dialog.DefaultExtension = _dialog.Filters[0].Extensions[0];
            }

            CommonFileDialogFilter? filterToSelect = null;

            if (_selectedFilter != null)
            {
                // Matching is done only against Filters, so the all-files fallback added above can
                // never be preselected.
                var matchingFileFilter = Filters.FirstOrDefault(f =>
                    f.ExtensionMatches.SequenceEqual(_selectedFilter.ExtensionMatches));

                if (matchingFileFilter != null)
                {
                    // The matched entry is located among the dialog filters by comparing extension
                    // sequences in order. If the ordering differs, no filter is selected.
                    filterToSelect = _dialog.Filters.FirstOrDefault(f => 
                        f.Extensions.SequenceEqual(matchingFileFilter.ExtensionMatches));
                }
            }

            // This is null when no filter was requested or no matching dialog filter exists, and
            // the dialog then applies its own default choice.
            _dialog.SelectedFilter = filterToSelect;

            // Invoke on the main thread because if we don't, we may get null Job instances
            // from deeper in the dialog classes, which throws NREs
            var showResult = 
                UserInterfaceTask.OnMain.Invoke(() => _dialog.ShowDialog());

            // Results other than Ok and Cancel are reported as None.
            var mappedResult = showResult switch
            {
                CommonFileDialogResult.Ok => FileBrowserResult.Ok,
                CommonFileDialogResult.Cancel => FileBrowserResult.Cancel,
                _ => FileBrowserResult.None
            };
            
            return mappedResult;
        }
    }
}
