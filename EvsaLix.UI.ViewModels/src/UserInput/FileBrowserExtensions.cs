/*
 * Extension helpers that get an open or save browser from an IUserInputProvider and show it with
 * the given configurers. They pass the chosen file path to the handler only when the result is Ok,
 * then dispose the browser. The async variants await ShowAsync and dispose in a finally block,
 * while the synchronous ones use a using declaration. Cancelling the dialog simply skips the
 * handler, with no exception.
 */
using System;
using System.Threading.Tasks;
using EvsaLix.Diagnostics;
using EvsaLix.Extensions;

namespace EvsaLix.UI.UserInput
{
    public static class FileBrowserExtensions
    {
        /// <summary>
        /// Async open variant with a plain callback. The handler runs inside the browser's result
        /// callback, before the returned task completes.
        /// </summary>
        public static async Task PromptToOpenFileAsync(this IUserInputProvider inputProvider, Action<string> filePathHandler, params IFileBrowserConfigurer<IOpenFileBrowser>[] configurers)
        {
            // Both arguments are checked before any browser is created, so a bad call opens no
            // dialog.
            if (inputProvider is null)
            {
                throw new ArgumentNullException(nameof(inputProvider));
            }

            if (filePathHandler is null)
            {
                throw new ArgumentNullException(nameof(filePathHandler));
            }

            // The browser is created before the try, so the finally disposes it whether ShowAsync
            // completes or throws; ?. covers a null browser.
            var fileBrowser = inputProvider.NewOpenFileBrowser();
            try
            {
                // The configurers array is forwarded unchanged and is empty when the caller passes
                // none.
                await fileBrowser.ShowAsync((browser, result) =>
                {
                    if (result == FileBrowserResult.Ok)
                    {
                        filePathHandler.Invoke(browser.FileName);
                    }
                }, configurers).ConfigureAwait(false);
            }
            finally
            {
                fileBrowser?.Dispose();
            }
        }

        /// <summary>
        /// Variant for an async handler. For a non-Ok result it returns Task.CompletedTask, so the
        /// callback always yields a task.
        /// </summary>
        public static async Task PromptToOpenFileAsync(this IUserInputProvider inputProvider, Func<string,Task> filePathHandler, params IFileBrowserConfigurer<IOpenFileBrowser>[] configurers)
        {
            if (inputProvider is null)
            {
                throw new ArgumentNullException(nameof(inputProvider));
            }

            if (filePathHandler is null)
            {
                throw new ArgumentNullException(nameof(filePathHandler));
            }

            var fileBrowser = inputProvider.NewOpenFileBrowser();
            try
            {
                await fileBrowser.ShowAsync((browser, result) =>
                {
                    return result == FileBrowserResult.Ok ? filePathHandler.Invoke(browser.FileName) : Task.CompletedTask;
                }, configurers).ConfigureAwait(false);
            }
            finally
            {
                fileBrowser?.Dispose();
            }
        }

        /// <summary>
        /// Same flow as the async open variant, but with a save browser from NewSaveFileBrowser.
        /// </summary>
        public static async Task PromptToSaveFileAsync(this IUserInputProvider inputProvider, Action<string> filePathHandler, params IFileBrowserConfigurer<ISaveFileBrowser>[] configurers)
        {
            if (inputProvider is null)
            {
                throw new ArgumentNullException(nameof(inputProvider));
            }

            if (filePathHandler is null)
            {
                throw new ArgumentNullException(nameof(filePathHandler));
            }
            var fileBrowser = inputProvider.NewSaveFileBrowser();
            try
            {
                await fileBrowser.ShowAsync((browser, result) =>
                {
                    if (result == FileBrowserResult.Ok)
                    {
                        filePathHandler.Invoke(browser.FileName);
                    }
                }, configurers).ConfigureAwait(false);
            }
            finally
            {
                fileBrowser?.Dispose();
            }
        }

        /// <summary>
        /// Opens a <see cref="IOpenFileBrowser"/> for the user to select a the file to open.
        /// </summary>
        /// <param name="inputProvider"><seealso cref="IUserInputProvider"/></param>
        /// <param name="filePathHandler">A callback that is given the file path for further processing.</param>
        /// <param name="configurers"><seealso cref="IFileBrowserConfigurer"/></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void PromptToOpenFile(this IUserInputProvider inputProvider, Action<string> filePathHandler, params IFileBrowserConfigurer<IOpenFileBrowser>[] configurers)
        {
            // Synchronous open variant; the same null checks run before the provider is used.
            if (inputProvider is null)
            {
                throw new ArgumentNullException(nameof(inputProvider));
            }

            if (filePathHandler is null)
            {
                throw new ArgumentNullException(nameof(filePathHandler));
            }

            // The using declaration disposes the browser when the method returns, after Show and
            // the handler have finished or thrown.
            using var fileBrowser = inputProvider.NewOpenFileBrowser();
            // Show is called synchronously, so the handler has run by the time the method returns.
            fileBrowser.Show((browser, result) =>
            {
                if (result == FileBrowserResult.Ok)
                {
                    filePathHandler.Invoke(browser.FileName);
                }
            }, configurers);
        }

        /// <summary>
        /// Opens a <see cref="ISaveFileBrowser"/> for the user to select a the file to save to.
        /// </summary>
        /// <param name="inputProvider"><seealso cref="IUserInputProvider"/></param>
        /// <param name="filePathHandler">A callback that is given the file path for further processing.</param>
        /// <param name="configurers"><seealso cref="IFileBrowserConfigurer"/></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void PromptToSaveFile(this IUserInputProvider inputProvider, Action<string> filePathHandler, params IFileBrowserConfigurer<ISaveFileBrowser>[] configurers)
        {
            if (inputProvider is null)
            {
                throw new ArgumentNullException(nameof(inputProvider));
            }

            if (filePathHandler is null)
            {
                throw new ArgumentNullException(nameof(filePathHandler));
            }

            // Save counterpart of the synchronous open variant, disposed the same way at method
            // end.
            using var fileBrowser = inputProvider.NewSaveFileBrowser();
            fileBrowser.Show((browser, result) =>
            {
                if (result == FileBrowserResult.Ok)
                {
                    filePathHandler.Invoke(browser.FileName);
                }
            }, configurers);
        }
    }
}
