/*
 * Declares the settings and result of a file dialog, shared by the open and save browsers. Callers
 * set directories, default names, validation flags and filters, then call Show from
 * IFileSystemBrowser. FileName has no setter, so callers cannot write it.
 */
using System;
using System.Collections.Generic;

namespace EvsaLix.UI.UserInput
{
    public interface IFileBrowser : IDisposable, IFileSystemBrowser
    {
        string DefaultDirectory { get; set; }

        string DefaultExtension { get; set; }

        string DefaultFileName { get; set; }

        bool EnsureFileExists { get; set; }

        bool EnsureValidNames { get; set; }

        string FileName { get; }

        IList<FileFilter> Filters { get; }

        /// <summary>
        /// SelectedFilter has the same FileFilter type as the entries in Filters.
        /// </summary>
        FileFilter SelectedFilter { get; set; }
        string InitialDirectory { get; set; }

        bool ShowHiddenItems { get; set; }
    }
}
