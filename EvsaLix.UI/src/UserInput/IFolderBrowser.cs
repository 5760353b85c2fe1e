/*
 * Declares a folder picker dialog with events for opening, folder change and selection. It exposes
 * flags for validation, navigation, editing and multiple selection. The picked folders are read
 * back through FolderName and FolderNames, which have no setters.
 */
using System;
using System.Collections.Generic;

namespace EvsaLix.UI.UserInput
{
    public interface IFolderBrowser : IDisposable, IFileSystemBrowser
    {
        event EventHandler BrowserOpening;

        event EventHandler FolderChanged;

        /// <summary>
        /// Only FolderChanging carries typed arguments, FolderBrowserFolderChangingEventArgs; the
        /// other three events use plain EventHandler.
        /// </summary>
        event EventHandler<FolderBrowserFolderChangingEventArgs> FolderChanging;

        event EventHandler SelectionChanged;

        bool AddToMostRecentlyUsedList { get; set; }

        bool AllowNonFileSystemItems { get; set; }

        bool AllowPropertyEditing { get; set; }

        string DefaultDirectory { get; set; }

        bool EnsurePathExists { get; set; }

        bool EnsureValidNames { get; set; }

        string FolderName { get; }

        /// <summary>
        /// A list of names beside the single FolderName, paired with AllowMultipleSelect.
        /// </summary>
        IList<string> FolderNames { get; }
        string InitialDirectory { get; set; }

        bool IsReadOnly { get; set; }

        bool AllowMultipleSelect { get; set; }

        bool NavigateToShortcut { get; set; }

        bool RestoreDirectory { get; set; }

        bool ShowPlacesList { get; set; }
    }
}
