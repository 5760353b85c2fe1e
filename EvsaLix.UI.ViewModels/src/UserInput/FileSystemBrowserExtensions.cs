using System;
using System.Threading.Tasks;
using System.Linq;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Provides helpful extension methods for the IFileSystemBrowser instances.
    /// </summary>
    public static class FileSystemBrowserExtensions
    {
        /// <summary>
        /// Shows the file system browser as an asynchronous task, which the dialog is executed and once complete
        /// the result is available through the task. The dialog is woken up on a background thread instead of the
        /// UI thread.
        /// </summary>
        /// <typeparam name="T">The instance of the file system browser implementation.</typeparam>
        /// <param name="fileSystemBrowser">The file system browser that will be shown as a task, and the result of
        /// which will be derived from the execution of the Show method on the IFileSystemBrowser.</param>
        /// <returns>Returns the results of the dialog when the dialog is closed by the user indicating
        /// their response to the dialog.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the fileSystemBrowser is null and was not provided.</exception>
        public static async Task<FileBrowserResult> ShowAsync<T>(this T fileSystemBrowser)
            where T : IFileSystemBrowser
        {
            // T may be a value type; the null check matters only for reference types.
            if (fileSystemBrowser == null)
            {
                throw new ArgumentNullException(nameof(fileSystemBrowser));
            }

            // Show runs on a thread-pool thread and the continuation is not marshalled back, so
            // code after the await may run off the UI thread.
            var result = await Task.Run(() => fileSystemBrowser.Show()).ConfigureAwait(false);

            return result;
        }

        /// <summary>
        /// Shows the file system browser by first applying the set of configurers given to the opening settings of the file system browser,
        /// and then executes the supplied handler passing the configured and closed file browser in to the handler. When the file browser is
        /// closed the results (number of files / or path selected) is given to the handler and the file system browser re-run through the
        /// configurers in order to remember the configuration changes the user wishes to make.
        /// </summary>
        /// <typeparam name="T">The instance of the file system browser being shown.</typeparam>
        /// <param name="fileSystemBrowser">The file system browser instance to be shown.</param>
        /// <param name="handler">The handler that will be executed once the dialog as closed and allows the user to decide what action to take.</param>
        /// <param name="configurers">The set of configurers used to configure the file system browser seeded with settings the user has
        /// persisted or the default configurations as needed.</param>
        /// <exception cref="ArgumentNullException">Thrown if the fileSystemBrowser parameter was not provided.</exception>
        public static void Show<T>(this T fileSystemBrowser, Action<T, FileBrowserResult> handler, params IFileBrowserConfigurer<T>[] configurers)
            where T : IFileSystemBrowser
        {
            if (fileSystemBrowser == null)
            {
                throw new ArgumentNullException(nameof(fileSystemBrowser));
            }

            // A null configurers array throws here; passing none gives an empty array from params.
            configurers.ForEach(c => c.Configure(fileSystemBrowser));

            var result = fileSystemBrowser.Show();

            // The handler runs for every result, before configuration is remembered, so it sees
            // the browser as the user left it.
            handler?.Invoke(fileSystemBrowser, result);

            // Settings are remembered only on OK, so a cancelled dialog never overwrites the
            // stored choices.
            if (result == FileBrowserResult.OK)
            {
                configurers.ForEach(c => c.RememberConfiguration(fileSystemBrowser));
            }
        }

        /// <summary>
        /// Shows the file system browser as an asynchronous task, which the dialog is executed and once complete
        /// the result is available through the task. The dialog is woken up on a background thread instead of the
        /// UI thread.
        /// </summary>
        /// <typeparam name="T">The instance of the file system browser being shown.</typeparam>
        /// <param name="fileSystemBrowser">The file system browser instance to be shown.</param>
        /// <param name="handler">The handler that will be executed once the dialog as closed and allows the user to decide what action to take.</param>
        /// <param name="configurers">The set of configurers used to configure the file system browser seeded with settings the user has
        /// persisted or the default configurations as needed.</param>
        /// <exception cref="ArgumentNullException">Thrown if the fileSystemBrowser parameter was not provided.</exception>
        public static async Task ShowAsync<T>(this T fileSystemBrowser, Action<T, FileBrowserResult> handler, params IFileBrowserConfigurer<T>[] configurers)
            where T : IFileSystemBrowser
        {
            if (fileSystemBrowser == null)
            {
                throw new ArgumentNullException(nameof(fileSystemBrowser));
            }

            // Configuration, the dialog, the handler and remembering all run on one thread-pool
            // thread, so configurers and the handler must tolerate running off the UI thread.
            await Task.Run(
                    () =>
                    {
                        configurers.ForEach(c => c.Configure(fileSystemBrowser));

                        var result = fileSystemBrowser.Show();

                        handler?.Invoke(fileSystemBrowser, result);

                        if (result == FileBrowserResult.OK)
                        {
                            configurers.ForEach(c => c.RememberConfiguration(fileSystemBrowser));
                        }
                    })
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Shows the file system browser as an asynchronous task, which the dialog is executed and once complete
        /// the result is available through the task. The dialog is woken up on a background thread instead of the
        /// UI thread.
        ///
        /// This method assumes that the handler provided is a long running async method as well, and once complete
        /// will result in the method returning the results of that handler method as the result of the task.
        /// </summary>
        /// <typeparam name="T">The instance of the file system browser being shown.</typeparam>
        /// <param name="fileSystemBrowser">The file system browser instance to be shown.</param>
        /// <param name="handler">The handler that will be executed once the dialog as closed and allows the user to decide what action to take.</param>
        /// <param name="configurers">The set of configurers used to configure the file system browser seeded with settings the user has
        /// persisted or the default configurations as needed.</param>
        /// <exception cref="ArgumentNullException">Thrown if the fileSystemBrowser parameter was not provided.</exception>
        public static async Task ShowAsync<T>(this T fileSystemBrowser, Func<T, FileBrowserResult, Task> handler, params IFileBrowserConfigurer<T>[] configurers)
            where T : IFileSystemBrowser
        {
            if (fileSystemBrowser == null)
            {
                throw new ArgumentNullException(nameof(fileSystemBrowser));
            }

            // The async lambda is unwrapped by Task.Run, so the returned task completes only after
            // the handler's task and the remembering step finish.
            await Task.Run(
                    async () =>
                    {
                        configurers.ForEach(c => c.Configure(fileSystemBrowser));

                        var result = fileSystemBrowser.Show();

                        if (handler != null)
                        {
                            // Remembering waits for the handler, so a failed handler task skips it
                            // even when the result is OK.
                            await handler(fileSystemBrowser, result).ConfigureAwait(false);
                        }

                        if (result == FileBrowserResult.OK)
                        {
                            configurers.ForEach(c => c.RememberConfiguration(fileSystemBrowser));
                        }
                    })
                .ConfigureAwait(false);
        }
    }
}
