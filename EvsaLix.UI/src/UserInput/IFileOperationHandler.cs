/*
 * Declares opening and saving through an IFileProxy, with methods that return paths, bool checks
 * and bool results. Opened, Saved and SavedAs are observables of string paths.
 */
using System;
using EvsaLix.UI.Configuration;

namespace EvsaLix.UI.UserInput
{
    public interface IFileOperationHandler
    {
        IObservable<string> Opened { get; }

        IObservable<string> Saved { get; }

        IObservable<string> SavedAs { get; }

        bool CanOpenFile(IFileProxy proxy, string path);

        bool CanOpenFile(string path);

        string GetOpenPath();

        string GetSaveAsPath();

        string GetSavePath();

        /// <summary>
        /// Open, Save and SaveAs each take an optional path that defaults to null.
        /// </summary>
        bool Open(IFileProxy fileProxy, string path = null);

        bool Save(IFileProxy fileProxy, string path = null);

        bool SaveAs(IFileProxy fileProxy, string path = null);
    }
}
