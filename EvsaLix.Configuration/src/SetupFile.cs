/*
 * Loads or saves all settings in a file by opening it through the file factory and handing its
 * reader or writer to the settings walker, which does the per-component work. The file handle is
 * disposed once the walker's task completes.
 */
using EvsaLix.Configuration;
using System;
using System.Threading.Tasks;

namespace EvsaLix.Configuration
{
    public class SetupFile : ISetup
    {
        private readonly IPersistedFileFactory _fileFactory;
        private readonly ISettingsWalker _settingsWalker;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="fileFactory"></param>
        /// <param name="settingsWalker"></param>
        public SetupFile(IPersistedFileFactory fileFactory, ISettingsWalker settingsWalker)
        {
            _fileFactory = fileFactory ?? throw new ArgumentNullException(nameof(fileFactory));
            _settingsWalker = settingsWalker ?? throw new ArgumentNullException(nameof(settingsWalker));
        }

        /// <summary>
        /// Load settings from file.
        /// </summary>
        /// <param name="filePath">the file path. extension will be overwritten by factory settings</param>
        /// <param name="options"></param>
        /// <returns></returns>
        public virtual async Task Load(FilePath filePath, SettingsLoadOptions options)
        {
            using (var reader = await _fileFactory.Open(filePath).ConfigureAwait(false))
            {
                // A null reader from the factory means there is nothing to load: the walker is not
                // called and no progress is reported.
                if (reader == null)
                {
                    return;
                }

                // The walker receives the result of Clone instead of the caller's options
                // instance.
                options = options.Clone();

                await _settingsWalker.LoadSettings(reader.SettingsReader, options).ConfigureAwait(false);
            }
        }

        public virtual async Task Save(FilePath filePath, SettingsSaveOptions options)
        {
            // Overwrite picks Create; otherwise the factory's Append is used on the same path.
            using (var writer = await (options.Overwrite ? _fileFactory.Create(filePath) : _fileFactory.Append(filePath)).ConfigureAwait(false))
            {
                if (writer == null)
                    return;

                options = options.Clone();
                await _settingsWalker.PersistSettings(writer.SettingsWriter, options).ConfigureAwait(false);
            }
        }
    }
}
