/*
 * Adapts a CommonOpenFileDialog, set up as a folder picker, to the IFolderBrowser contract. Most
 * properties and the opening, folder-changed and selection events pass straight through to the
 * single dialog held for the object's lifetime. FolderChanging is the exception: it is re-raised
 * with the app's own argument type so handlers can veto navigation. Show runs the modal dialog
 * through UserInterfaceTask.OnMain and maps its result to FileBrowserResult. Dispose unhooks the
 * internal handler and releases the dialog, so it must be the last call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using EvsaLix.Extensions;
using EvsaLix.UI.UserInput;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace EvsaLix.UI.Shell.UserInput
{
    public sealed class WindowsFolderBrowser : IFolderBrowser
    {
        [SuppressMessage("Microsoft.Design", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Disposed in Dispose")]
        private readonly CommonOpenFileDialog _dialog;

        public WindowsFolderBrowser()
        {
            // IsFolderPicker makes the file dialog select folders instead of files. The internal
            // FolderChanging subscription made here is removed in Dispose.
            _dialog = new CommonOpenFileDialog { IsFolderPicker = true };
            _dialog.FolderChanging += WhenFolderIsChanging;
        }

        /// <summary>
        /// These custom accessors keep no delegate here: subscribing and unsubscribing go straight
        /// to the dialog's own event.
        /// </summary>
        public event EventHandler BrowserOpening
        {
            add => this._dialog.DialogOpening += value;
            remove => this._dialog.DialogOpening -= value;
        }

        public event EventHandler FolderChanged
        {
            add => this._dialog.FolderChanged += value;
            remove => this._dialog.FolderChanged -= value;
        }

        /// <summary>
        /// This is a real event, unlike the forwarded ones, because its arguments must be
        /// converted; WhenFolderIsChanging raises it.
        /// </summary>
        public event EventHandler<FolderBrowserFolderChangingEventArgs> FolderChanging;

        public event EventHandler SelectionChanged
        {
            add => this._dialog.SelectionChanged += value;
            remove => this._dialog.SelectionChanged -= value;
        }

        public bool AddToMostRecentlyUsedList { get => this._dialog.AddToMostRecentlyUsedList; set => this._dialog.AddToMostRecentlyUsedList = value; }

        public bool AllowMultipleSelect { get => this._dialog.Multiselect; set => this._dialog.Multiselect = value; }

        public bool AllowNonFileSystemItems { get => this._dialog.AllowNonFileSystemItems; set => this._dialog.AllowNonFileSystemItems = value; }

        public bool AllowPropertyEditing { get => this._dialog.AllowPropertyEditing; set => this._dialog.AllowPropertyEditing = value; }

        public string DefaultDirectory { get => this._dialog.DefaultDirectory; set => this._dialog.DefaultDirectory = value; }

        public bool EnsurePathExists { get => this._dialog.EnsurePathExists; set => this._dialog.EnsurePathExists = value; }

        public bool EnsureValidNames { get => this._dialog.EnsureValidNames; set => this._dialog.EnsureValidNames = value; }

        public string FolderName => this._dialog.FileName;
        /// <summary>
        /// Builds a new list from the dialog's names on every read, so changing the returned list
        /// does not affect the dialog.
        /// </summary>
        public IList<string> FolderNames => this._dialog.FileNames.ToList();

        public string InitialDirectory { get => this._dialog.InitialDirectory; set => this._dialog.InitialDirectory = value; }

        /// <summary>
        /// IsReadOnly is backed by the dialog's EnsureReadOnly flag.
        /// </summary>
        public bool IsReadOnly { get => this._dialog.EnsureReadOnly; set => this._dialog.EnsureReadOnly = value; }

        public bool NavigateToShortcut { get => this._dialog.NavigateToShortcut; set => this._dialog.NavigateToShortcut = value; }

        public bool RestoreDirectory { get => this._dialog.RestoreDirectory; set => this._dialog.RestoreDirectory = value; }

        public bool ShowPlacesList { get => this._dialog.ShowPlacesList; set => this._dialog.ShowPlacesList = value; }

        public string Title { get => this._dialog.Title; set => this._dialog.Title = value; }

        public void Dispose()
        {
            // Unhooks before disposing so the dialog keeps no delegate pointing back at this
            // object.
            this._dialog.FolderChanging -= WhenFolderIsChanging;
            this._dialog.Dispose();
        }

        public FileBrowserResult Show()
        {
            // The modal call runs through UserInterfaceTask.OnMain, and its dialog result is
            // returned here for mapping.
            var result = UserInterfaceTask.OnMain.Invoke(() => this._dialog.ShowDialog());

            switch (result)
            {
                case CommonFileDialogResult.None:
                    return FileBrowserResult.None;

                case CommonFileDialogResult.Ok:
                    return FileBrowserResult.OK;

                // Every result other than None or Ok is reported as Cancel.
                default:
                    return FileBrowserResult.Cancel;
            }
        }

        private void WhenFolderIsChanging(object sender, CommonFileDialogFolderChangeEventArgs e)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null invocation.
            var callback = FolderChanging;
            if (callback != null)
            {
                // Bubble up the event as a folder browser one
                var folderBrowserArgs = new FolderBrowserFolderChangingEventArgs(e.Folder);

                callback(this, folderBrowserArgs);

                // Handlers set Cancel on the wrapper args, and copying it back lets them stop the
                // dialog from entering the folder. With no subscribers the dialog's own Cancel is
                // left untouched.
                e.Cancel = folderBrowserArgs.Cancel;
            }
        }
    }
}
