using System;
using System.IO;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using EvsaLix.UI.UserInput;

namespace EvsaLix.UI.Configuration
{
    /// <summary>
    /// A proxy class that marshalls the calls between a file provider and a 
    /// <see cref="IFileSystem" /> implementation.
    /// </summary>
    /// <seealso cref="EvsaLix.Extensions.DisposableBase" />
    /// <seealso cref="IFileProxy" />
    public abstract class FileProxy : DisposableBase, IFileProxy
    {
        readonly object _gate = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="FileProxy"/> class.
        /// </summary>
        /// <param name="fileSystem">The input file system.</param>
        /// <param name="fileOperationHandler">The file operation handler.</param>
        /// <exception cref="ArgumentNullException">
        /// fileSystem
        /// or
        /// fileOperationHandler.
        /// </exception>
        protected FileProxy(
            IFileSystem fileSystem,
            IFileOperationHandler fileOperationHandler)
        {
            FileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            FileOperationHandler = fileOperationHandler ?? throw new ArgumentNullException(nameof(fileOperationHandler));
        }

        /// <summary>
        /// Gets the file operation handler.
        /// </summary>
        /// <value>
        /// The file operation handler.
        /// </value>
        public IFileOperationHandler FileOperationHandler { get; }

        /// <summary>
        /// Occurs when the IsLoading flag changes.
        /// </summary>
        public event EventHandler IsLoadingChanged;

        /// <summary>
        /// Occurs when the IsSaving flag changes.
        /// </summary>
        public event EventHandler IsSavingChanged;

        /// <summary>
        /// Gets the file system.
        /// </summary>
        /// <value>
        /// The file system.
        /// </value>
        public IFileSystem FileSystem { get; }

        /// <inheritdoc/>
        public bool IsLoading { get; private set; }

        /// <inheritdoc/>
        public bool IsSaving { get; private set; }

        /// <inheritdoc/>
        public void Load(string file, IProgressUpdater progressUpdater)
        {
            try
            {
                lock(_gate)
                {
                    // The flag is raised before validation, so listeners see a load start and end
                    // even when the path is rejected or missing.
                    IsLoading = true;
                }
                RaiseIsLoadingChanged();

                if (string.IsNullOrWhiteSpace(file))
                {
                    // A blank or whitespace path is reported as an ArgumentNullException, not an
                    // ArgumentException.
                    throw new ArgumentNullException(nameof(file));
                }

                if (!FileSystem.File.Exists(file))
                {
                    throw new FileNotFoundException("The file does not exist: " + file);
                }

                LoadCore(file, progressUpdater);
            }
            finally
            {
                // The flag is always reset in the finally block, so a throwing LoadCore cannot
                // leave IsLoading set.
                lock (_gate)
                {
                    IsLoading = false;
                }
                RaiseIsLoadingChanged();
            }
        }

        /// <inheritdoc/>
        public async Task LoadAsync(string file, IProgressUpdater progressUpdater)
        {
            // The work runs on the thread pool, so the IsLoadingChanged handlers run off the UI
            // thread.
            await Task.Run(() => Load(file, progressUpdater)).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public void Save(string file, bool overwrite, IProgressUpdater progressUpdater)
        {
            try
            {
                lock (_gate)
                {
                    // IsSavingChanged is not raised at this point; it is raised only after the
                    // directory checks, so a save that fails validation raises only the final
                    // change with IsSaving already false.
                    IsSaving = true;
                }

                if (string.IsNullOrWhiteSpace(file))
                {
                    throw new ArgumentNullException(nameof(file));
                }

                // The directory may not exist, if it does not, then the app may need to create it.

                string dir = FileSystem.Path.GetDirectoryName(file);

                // A root path or a bare file name has no parent directory to check, so it is
                // rejected here.
                if (string.IsNullOrEmpty(dir))
                {
                    throw new ArgumentException(
                        "The parent directory of the file path could not be determined.", nameof(file));
                }

                if (!FileSystem.Directory.Exists(dir))
                {
                    // Missing parent folders are created before saving, so the save itself only
                    // has to write the file.
                    FileSystem.Directory.CreateDirectory(dir);
                }

                RaiseIsSavingChanged();
                SaveCore(file, overwrite, progressUpdater);
            }
            finally
            {
                lock (_gate)
                {
                    IsSaving = false;
                }
                RaiseIsSavingChanged();
            }
        }

        /// <inheritdoc/>
        public async Task SaveAsync(string file, bool overwrite, IProgressUpdater progressUpdater)
        {
            // As with loading, the work runs on the thread pool and the events are raised on it.
            await Task.Run(() => Save(file, overwrite, progressUpdater)).ConfigureAwait(false);
        }

        /// <summary>
        /// Invoked by the Load method for custom implementations of load operations.
        /// </summary>
        /// <param name="file">The file to load.</param>
        /// <param name="progressUpdater">The progress updater.</param>
        protected abstract void LoadCore(string file, IProgressUpdater progressUpdater);

        /// <summary>
        /// Invoked by the Save method for custom implementations of save operations.
        /// </summary>
        /// <param name="file">The file to load.</param>
        /// <param name="overwrite">
        /// If <c>true</c>, the provide data is permitted to be lost by the
        /// save operation; otherwise, false.
        /// </param>
        /// <param name="progressUpdater">The progress updater.</param>
        protected abstract void SaveCore(string file, bool overwrite, IProgressUpdater progressUpdater);

        private void RaiseIsLoadingChanged()
        {
            IsLoadingChanged?.Invoke(this, EventArgs.Empty);
        }

        private void RaiseIsSavingChanged()
        {
            IsSavingChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
