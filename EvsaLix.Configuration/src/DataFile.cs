namespace EvsaLix.Configuration
{
    using System;
    using System.Threading.Tasks;
    using EvsaLix;
    using EvsaLix.FilePlayback;
    using Profiling;

    /// <summary>
    /// Provides functionality to save and load application settings to persistence.
    /// This will support different containers depending on file type.
    /// </summary>
    public sealed class DataFile : IData
    {
        private readonly IPersistedFileFactory _fileFactory;
        private readonly IFrameWalker _frameWalker;
        private readonly ISetup _setup;
        private readonly IFilePlayback _filePlayback;
        private readonly IFrameBuffer _frameBuffer;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFile" /> class.
        /// </summary>
        /// <param name="fileFactory">The file factory.</param>
        /// <param name="frameWalker">The frame walker.</param>
        /// <param name="setup">Your setup collection of settings.</param>
        /// <param name="filePlayback">The file playback service.</param>
        /// <param name="frameBuffer">The frame buffer service.</param>
        /// <exception cref="ArgumentNullException">
        /// fileFactory
        /// or
        /// frameWalker
        /// </exception>
        public DataFile(IPersistedFileFactory fileFactory, IFrameWalker frameWalker,
            ISetup setup, IFilePlayback filePlayback, IFrameBuffer frameBuffer)
        {
            _fileFactory = fileFactory ?? throw new ArgumentNullException(nameof(fileFactory));
            _frameWalker = frameWalker ?? throw new ArgumentNullException(nameof(frameWalker));
            _setup = setup;	// OK to be null
            _filePlayback = filePlayback ?? throw new ArgumentNullException(nameof(filePlayback));
            _frameBuffer = frameBuffer ?? throw new ArgumentNullException(nameof(frameBuffer));
        }

        /// <summary>
        /// Loads the settings first, when asked and a setup is at hand, then plays the file's frames
        /// back.
        /// </summary>
        public async Task Load(FilePath filePath, DataLoadOptions loadOptions)
        {
            if (loadOptions.IncludeSettings && _setup != null)
            {
                await _setup.Load(filePath, new SettingsLoadOptions { ProgressChangeHandler = loadOptions.ProgressChangeHandler }).ConfigureAwait(false);
            }

            await _filePlayback.LoadFile(filePath, new FilePlaybackOptions { ProgressChangeHandler = loadOptions.ProgressChangeHandler }).ConfigureAwait(false);
        }

        /// <summary>
        /// Writes the frames to a new file, or adds them to the file unless overwriting, then the
        /// settings when asked and a setup is at hand.
        /// </summary>
        public async Task Save(FilePath filePath, DataSaveOptions saveOptions)
        {
            using (var writer = await (saveOptions.Overwrite ? _fileFactory.Create(filePath) : _fileFactory.Append(filePath)).ConfigureAwait(false))
            {
                await _frameWalker.PersistFrames(writer.FrameWriter, new FrameSaveOptions { ProgressChangeHandler = saveOptions.ProgressChangeHandler }).ConfigureAwait(false);
            }

            if (saveOptions.IncludeSettings && _setup != null)
            {
                await _setup.Save(filePath, new SettingsSaveOptions { ProgressChangeHandler = saveOptions.ProgressChangeHandler }).ConfigureAwait(false);
            }
        }
    }
}
