using System;
using System.Threading.Tasks;
using EvsaLix.Configuration;
using EvsaLix.Extensions;
using EvsaLix.UI.UserInput;

namespace EvsaLix.UI.Configuration
{
    /// <summary>
    /// A implementation of a <see cref="IFileTracker" /> that proxies
    /// all operations of a file between a provider and a <see cref="IFileProxy" />
    /// and stores the path of the loaded file to the settings
    /// </summary>
    /// <seealso cref="EvsaLix.Extensions.DisposableBase" />
    /// <seealso cref="IFileTracker" />
    public class FileTracker : DisposableBase, IFileTracker, IFileProxy
    {
        private readonly IFileProxy _fileProxy;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileTracker"/> class.
        /// </summary>
        /// <param name="fileProxy">The file proxy.</param>
        /// <param name="persisterSelector">The selector for settings.</param>
        /// <param name="settingsKey">The settings key for what to call the most recent file list.</param>
        /// <exception cref="ArgumentNullException">
        /// settingsKey.
        /// </exception>
        public FileTracker(
            IFileProxy fileProxy,
            IPersisterSelector persisterSelector,
            string settingsKey)
        {
            if (string.IsNullOrWhiteSpace(settingsKey))
            {
                throw new ArgumentNullException(nameof(settingsKey));
            }

            // The proxy is not null-checked; a null here fails later, on the first event
            // subscription or call.
            _fileProxy = fileProxy;

            // The recent-file list lives at the settings root under the given key.
            RecentFiles = new RecentFileList(
                persisterSelector,
                SettingPath.Root,
                settingsKey);
        }

        /// <summary>
        /// Occurs when the IsLoading flag has changed.
        /// </summary>
        public event EventHandler IsLoadingChanged
        {
            add
            {
                // Handlers are attached straight to the inner proxy, so the sender they receive is
                // the proxy, not this tracker.
                _fileProxy.IsLoadingChanged += value;
            }

            remove
            {
                _fileProxy.IsLoadingChanged -= value;
            }
        }

        /// <summary>
        /// Occurs when the IsSaving flag changes.
        /// </summary>
        public event EventHandler IsSavingChanged
        {
            add
            {
                _fileProxy.IsSavingChanged += value;
            }

            remove
            {
                _fileProxy.IsSavingChanged -= value;
            }
        }

        /// <inheritdoc/>
        public string CurrentFile { get; private set; }

        /// <inheritdoc/>
        public IFileSystem FileSystem => _fileProxy.FileSystem;

        /// <inheritdoc/>
        public bool IsLoading => _fileProxy.IsLoading;

        /// <inheritdoc/>
        public bool IsSaving => _fileProxy.IsSaving;

        /// <inheritdoc/>
        public IRecentFileList RecentFiles { get; }

        /// <inheritdoc/>
        public IFileProxy TrackingProxy => _fileProxy;

        /// <inheritdoc/>
        public virtual void Load(string file, IProgressUpdater progressUpdater)
        {
            _fileProxy.Load(file, progressUpdater);

            // The file is promoted and made current only after a load succeeds; if the load
            // throws, the list and CurrentFile stay unchanged.
            RecentFiles.Promote(file);

            CurrentFile = file;
        }

        /// <inheritdoc/>
        public async Task LoadAsync(string file, IProgressUpdater progressUpdater)
        {
            // Load is virtual, and the async path goes through it, so an override also covers
            // LoadAsync.
            await Task.Run(() => Load(file, progressUpdater)).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public virtual void Save(string file, bool overwrite, IProgressUpdater progressUpdater)
        {
            _fileProxy.Save(file, overwrite, progressUpdater);

            // A successful save also promotes the file, so save-as targets appear in the recent
            // list too.
            RecentFiles.Promote(file);

            CurrentFile = file;
        }

        /// <inheritdoc/>
        public async Task SaveAsync(string file, bool overwrite, IProgressUpdater progressUpdater)
        {
            await Task.Run(() => Save(file, overwrite, progressUpdater)).ConfigureAwait(false);
        }
    }
}
