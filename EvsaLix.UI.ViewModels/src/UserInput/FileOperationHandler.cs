/*
 * Drives open, save and save-as for an IFileProxy. Each operation takes the caller's path or,
 * unless its Skip flag is set, asks the user through a file dialog. It then shows an indeterminate
 * progress updater, lets the subclass's prepare hook cancel the operation or replace the path,
 * loads or saves, publishes the final path on Opened, Saved or SavedAs, and runs a post-process
 * hook. The dialogs restore and persist the last directory and filter under the FileOperationPath
 * settings section, with open and save tracked under separate keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvsaLix.Configuration;
using EvsaLix.Extensions;
using EvsaLix.UI.Configuration;
namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Subclasses supply the filters, the CanOpenFile checks and the prepare hooks. Save and SaveAs
    /// share PrepareForSaving and PostProcessSave, and differ only in the dialog used, the skip
    /// flag consulted and the subject notified.
    /// </summary>
    public abstract class FileOperationHandler : DisposableBase, IFileOperationHandler
    {
        /// <summary>
        /// Name of the config key that controls the last directory to use in a save scenario.
        /// </summary>
        private const String LastSaveDirectoryKey = "lastSaveDirectory";

        /// <summary>
        /// Name of the config key that controls the last directory to use in an open scenario.
        /// </summary>
        private const String LastOpenDirectoryKey = "lastOpenDirectory";

        /// <summary>
        /// Name of the config key that holds the last filter used in a save scenario.
        /// </summary>
        private const String LastSaveFilterKey = "lastSaveFilter";

        /// <summary>
        /// Name of the config key that holds the last filter used in an open scenario.
        /// </summary>
        private const String LastOpenFilterKey = "lastOpenFilter";

        /// <summary>
        /// The saved subject.
        /// </summary>
        private readonly System.Reactive.Subjects.Subject<String> _savedSubject;

        /// <summary>
        /// The saved as subject.
        /// </summary>
        private readonly System.Reactive.Subjects.Subject<String> _savedAsSubject;

        /// <summary>
        /// The opened subject.
        /// </summary>
        private readonly System.Reactive.Subjects.Subject<String> _openedSubject;

        /// <summary>
        /// Both dependencies are required. appSettings is checked first, so when both are null the
        /// exception names appSettings.
        /// </summary>
        protected FileOperationHandler(IUserInputProvider inputProvider, IAppSettings appSettings)
        {
            if (appSettings == null)
            {
                throw new ArgumentNullException(nameof(appSettings));
            }

            AppSettings = appSettings ?? throw new ArgumentNullException(nameof(appSettings));
            InputProvider = inputProvider ?? throw new ArgumentNullException(nameof(inputProvider));

            // Each subject is fed only from its own operation (Open, Save or SaveAs), and only
            // after the proxy call has returned without throwing.
            _savedSubject = new System.Reactive.Subjects.Subject<String>().DisposeWith(this);
            _savedAsSubject = new System.Reactive.Subjects.Subject<String>().DisposeWith(this);
            _openedSubject = new System.Reactive.Subjects.Subject<String>().DisposeWith(this);
        }

        protected IAppSettings AppSettings
        {
            get;
        }

        protected IUserInputProvider InputProvider
        {
            get;
        }

        /// <summary>
        /// When set, Open shows no dialog and does not return early for a missing path. A null or
        /// blank path then reaches PrepareForOpening as is, and that hook must supply NewFilePath
        /// or Open returns false.
        /// </summary>
        protected Boolean SkipOpenFileSelection { get; set; }

        /// <summary>
        /// Same effect as SkipOpenFileSelection, but for SaveAs and PrepareForSaving.
        /// </summary>
        protected Boolean SkipSaveAsFileSelection { get; set; }

        /// <summary>
        /// Same effect as SkipOpenFileSelection, but for Save and PrepareForSaving.
        /// </summary>
        protected Boolean SkipSaveFileSelection { get; set; }

        public System.IObservable<String> Opened
        {
            get
            {
                return _openedSubject;
            }
        }

        public System.IObservable<String> Saved
        {
            get
            {
                return _savedSubject;
            }
        }

        public System.IObservable<String> SavedAs
        {
            get
            {
                return _savedAsSubject;
            }
        }

        /// <summary>
        /// Returns the chosen file name, or null for any dialog result other than OK. On OK, the
        /// file's directory and the selected filter's ExtensionList are written and persisted, so
        /// the next open dialog starts there; for example, choosing C:\Data\a.txt stores C:\Data as
        /// lastOpenDirectory.
        /// </summary>
        public virtual String GetOpenPath()
        {
            using (var dialog = InputProvider.NewOpenFileBrowser())
            {
                dialog.Title = SPResource.Open;

                // Add filters to the dialog
                foreach (var filter in GetOpenFilters())
                {
                    dialog.Filters.Add(filter);
                }

                if (AppSettings.TryGetValue(ReservedConfigurationKeys.FileOperationPath, LastOpenDirectoryKey, out String lastOpenDir))
                {
                    dialog.InitialDirectory = lastOpenDir;
                }

                // Filters are matched by their ExtensionList text. If no offered filter matches
                // the stored text, FirstOrDefault yields null and SelectedFilter is set to null.
                if (AppSettings.TryGetValue(ReservedConfigurationKeys.FileOperationPath, LastOpenFilterKey, out String lastFilterName))
                {
                    var lastOpenFilter = dialog.Filters.FirstOrDefault(f => f.ExtensionList == lastFilterName);

                    dialog.SelectedFilter = lastOpenFilter;
                }

                // Show the dialog to the user
                var result = dialog.Show();

                if (result == FileBrowserResult.OK)
                {
                    AppSettings.SetValue(ReservedConfigurationKeys.FileOperationPath, LastOpenDirectoryKey, Path.GetDirectoryName(dialog.FileName));
                    // A null SelectedFilter is stored as an empty string, which later selects a
                    // filter only if one has an empty ExtensionList.
                    AppSettings.SetValue(ReservedConfigurationKeys.FileOperationPath, LastOpenFilterKey, dialog.SelectedFilter?.ExtensionList ?? String.Empty);
                    AppSettings.Persist();
                    return dialog.FileName;
                }

                return null;
            }
        }

        /// <summary>
        /// Uses the same lastSaveDirectory and lastSaveFilter keys as GetSavePath, so a Save dialog
        /// opens where the last Save As ended, and the reverse. The dialog options are the same as
        /// GetSavePath's; only the title differs.
        /// </summary>
        public virtual String GetSaveAsPath()
        {
            using (var dialog = InputProvider.NewSaveFileBrowser())
            {
                dialog.Title = SPResource.SaveAs;
                dialog.AlwaysAppendDefaultExtension = true;
                dialog.EnsureValidNames = true;
                dialog.PromptToCreate = false;
                dialog.PromptToOverwrite = true;

                // Add filters to the dialog
                foreach (var filter in GetSaveFilters())
                {
                    dialog.Filters.Add(filter);
                }

                if (AppSettings.TryGetValue(ReservedConfigurationKeys.FileOperationPath, LastSaveDirectoryKey, out String lastOpenDir))
                {
                    dialog.InitialDirectory = lastOpenDir;
                }

                if (AppSettings.TryGetValue(ReservedConfigurationKeys.FileOperationPath, LastSaveFilterKey, out String lastFilterName))
                {
                    var lastOpenFilter = dialog.Filters.FirstOrDefault(f => f.ExtensionList == lastFilterName);

                    dialog.SelectedFilter = lastOpenFilter;
                }

                // Show the dialog to the user
                var result = dialog.Show();

                if (result == FileBrowserResult.OK)
                {
                    AppSettings.SetValue(ReservedConfigurationKeys.FileOperationPath, LastSaveDirectoryKey, Path.GetDirectoryName(dialog.FileName));
                    AppSettings.SetValue(ReservedConfigurationKeys.FileOperationPath, LastSaveFilterKey, dialog.SelectedFilter?.ExtensionList ?? String.Empty);
                    AppSettings.Persist();
                    return dialog.FileName;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns null when the dialog is not confirmed with OK; otherwise it persists the
        /// directory and filter before returning the name.
        /// </summary>
        public virtual String GetSavePath()
        {
            using (var dialog = InputProvider.NewSaveFileBrowser())
            {
                dialog.Title = SPResource.Save;
                dialog.AlwaysAppendDefaultExtension = true;
                dialog.EnsureValidNames = true;
                dialog.PromptToCreate = false;
                dialog.PromptToOverwrite = true;

                // Add filters to the dialog
                foreach (var filter in GetSaveFilters())
                {
                    dialog.Filters.Add(filter);
                }

                if (AppSettings.TryGetValue(ReservedConfigurationKeys.FileOperationPath, LastSaveDirectoryKey, out String lastOpenDir))
                {
                    dialog.InitialDirectory = lastOpenDir;
                }

                if (AppSettings.TryGetValue(ReservedConfigurationKeys.FileOperationPath, LastSaveFilterKey, out String lastFilterName))
                {
                    var lastOpenFilter = dialog.Filters.FirstOrDefault(f => f.ExtensionList == lastFilterName);

                    dialog.SelectedFilter = lastOpenFilter;
                }

                // Show the dialog to the user
                var result = dialog.Show();

                if (result == FileBrowserResult.OK)
                {
                    AppSettings.SetValue(ReservedConfigurationKeys.FileOperationPath, LastSaveDirectoryKey, Path.GetDirectoryName(dialog.FileName));
                    AppSettings.SetValue(ReservedConfigurationKeys.FileOperationPath, LastSaveFilterKey, dialog.SelectedFilter?.ExtensionList ?? String.Empty);
                    AppSettings.Persist();
                    return dialog.FileName;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns true only when the proxy was loaded. It returns false when the dialog is
        /// cancelled, when the preparation cancels, or when no non-blank path remains. A non-blank
        /// caller path skips the dialog entirely. If Load throws, the exception leaves the using
        /// block, so the progress updater is still disposed but Opened is not raised.
        /// </summary>
        public virtual Boolean Open(IFileProxy fileProxy, String path = null)
        {
            if (fileProxy == null)
            {
                throw new ArgumentNullException(nameof(fileProxy));
            }

            String openFilePath = path;

            if (!SkipOpenFileSelection && String.IsNullOrWhiteSpace(openFilePath))
            {
                openFilePath = this.GetOpenPath();

                if (String.IsNullOrWhiteSpace(openFilePath))
                {
                    return false;
                }
            }

            using (var progressUpdater = this.InputProvider.MainDialogHost.NewProgressUpdater())
            {
                progressUpdater.Indeterminate = true;
                progressUpdater.Show();

                var preparation = PrepareForOpening(fileProxy, openFilePath, progressUpdater);
                // A non-blank NewFilePath overrides the selected path. For example, a selected
                // a.dat with NewFilePath b.dat makes Load read b.dat and Opened report b.dat.
                openFilePath = (!String.IsNullOrWhiteSpace(preparation.NewFilePath)) ? preparation.NewFilePath : openFilePath;

                if (preparation.Cancel || String.IsNullOrWhiteSpace(openFilePath))
                {
                    return false;
                }

                fileProxy.Load(openFilePath, progressUpdater);

                // Raised before PostProcessOpen, while the progress updater is still open.
                _openedSubject.OnNext(openFilePath);

                PostProcessOpen(preparation, progressUpdater);
            }

            return true;
        }

        /// <summary>
        /// Unlike Open, Save and SaveAs are not virtual; subclasses customise them through
        /// PrepareForSaving and PostProcessSave. Save otherwise follows Open's flow, and the
        /// proxy's Save receives true as its second argument here and in SaveAs.
        /// </summary>
        public Boolean Save(IFileProxy fileProxy, String path = null)
        {
            if (fileProxy == null)
            {
                throw new ArgumentNullException(nameof(fileProxy));
            }

            String saveFilePath = path;

            if (!SkipSaveFileSelection && String.IsNullOrWhiteSpace(saveFilePath))
            {
                saveFilePath = this.GetSavePath();

                if (String.IsNullOrWhiteSpace(saveFilePath))
                {
                    return false;
                }
            }

            using (var progressUpdater = this.InputProvider.MainDialogHost.NewProgressUpdater())
            {
                progressUpdater.Indeterminate = true;
                progressUpdater.Show();

                var preparation = PrepareForSaving(fileProxy, saveFilePath, progressUpdater);
                saveFilePath = (!String.IsNullOrWhiteSpace(preparation.NewFilePath)) ? preparation.NewFilePath : saveFilePath;

                if (preparation.Cancel || String.IsNullOrWhiteSpace(saveFilePath))
                {
                    return false;
                }

                fileProxy.Save(saveFilePath, true, progressUpdater);

                _savedSubject.OnNext(saveFilePath);

                PostProcessSave(preparation, progressUpdater);
            }

            return true;
        }

        /// <summary>
        /// PrepareForSaving gets the same arguments as it does from Save, so the hook cannot tell
        /// Save As from Save.
        /// </summary>
        public Boolean SaveAs(IFileProxy fileProxy, String path = null)
        {
            if (fileProxy == null)
            {
                throw new ArgumentNullException(nameof(fileProxy));
            }

            String saveFilePath = path;

            if (!SkipSaveAsFileSelection && String.IsNullOrWhiteSpace(saveFilePath))
            {
                saveFilePath = this.GetSaveAsPath();

                if (String.IsNullOrWhiteSpace(saveFilePath))
                {
                    return false;
                }
            }

            using (var progressUpdater = this.InputProvider.MainDialogHost.NewProgressUpdater())
            {
                progressUpdater.Indeterminate = true;
                progressUpdater.Show();

                var preparation = PrepareForSaving(fileProxy, saveFilePath, progressUpdater);
                saveFilePath = (!String.IsNullOrWhiteSpace(preparation.NewFilePath)) ? preparation.NewFilePath : saveFilePath;

                if (preparation.Cancel || String.IsNullOrWhiteSpace(saveFilePath))
                {
                    return false;
                }

                fileProxy.Save(saveFilePath, true, progressUpdater);

                _savedAsSubject.OnNext(saveFilePath);

                PostProcessSave(preparation, progressUpdater);
            }

            return true;
        }

        /// <summary>
        /// Runs last inside the progress scope, after the subject has fired. It receives the same
        /// preparation object that the prepare hook returned, so a derived preparation type can
        /// carry state from one hook to the other.
        /// </summary>
        protected virtual void PostProcessOpen(FileOperationHandlerPreparation preparation, IProgressUpdater progressUpdater)
        {
        }

        protected virtual void PostProcessSave(FileOperationHandlerPreparation preparation, IProgressUpdater progressUpdater)
        {
        }

        public abstract Boolean CanOpenFile(IFileProxy proxy, String path);

        public abstract Boolean CanOpenFile(String path);

        /// <summary>
        /// The returned filters are added in order to each new dialog. Their ExtensionList text is
        /// what the stored last-filter value is compared against.
        /// </summary>
        protected abstract IReadOnlyList<FileFilter> GetOpenFilters();

        protected abstract IReadOnlyList<FileFilter> GetSaveFilters();

        /// <summary>
        /// Called after the progress updater is shown. The path may be null when the matching Skip
        /// flag is set. Return Cancelled to abort, or a preparation with NewFilePath to redirect
        /// the operation.
        /// </summary>
        protected abstract FileOperationHandlerPreparation PrepareForOpening(IFileProxy proxy, String path, IProgressUpdater progressUpdater);

        protected abstract FileOperationHandlerPreparation PrepareForSaving(IFileProxy proxy, String path, IProgressUpdater progressUpdater);
    }
}
