namespace EvsaLix.FilePlayback
{
    using EvsaLix.Configuration;
    using EvsaLix.Profiling;

    /// <summary>
    /// Persistence surrogate for <see cref="FilePlaybackDataSourceInfo"/>.
    /// </summary>
    public sealed class FilePlaybackDataSourceInfoPersistenceSurrogate
        : PersistenceSurrogate<FilePlaybackDataSourceInfo>
    {
        /// <summary>
        /// Creates the surrogate from state.
        /// </summary>
        /// <param name="state">State.</param>
        /// <returns>Created surrogate.</returns>
        protected override FilePlaybackDataSourceInfo CreateFromState(IPersistentStateDictionary state)
        {
            // State without a FilePath entry still loads, producing an instance with a null path
            // instead of failing.
            if(!state.TryGetValue(nameof(FilePlaybackDataSourceInfo.FilePath), out FilePath filePath))
            {
                filePath = null;
            }

            return new FilePlaybackDataSourceInfo(filePath);
        }

        /// <summary>
        /// Gets the state for the <see cref="FilePlaybackDataSourceInfo"/>.
        /// </summary>
        /// <param name="persistable">The <see cref="FilePlaybackDataSourceInfo"/> from which to retrieve the state.</param>
        /// <returns>The state.</returns>
        protected override IPersistentStateDictionary GetState(FilePlaybackDataSourceInfo persistable)
        {
            // The key is the property name, which CreateFromState reads back. Renaming FilePath
            // changes the key, and existing state would then load with a null path.
            return new PersistentStateDictionary
            {
                {nameof(persistable.FilePath), persistable.FilePath},
            };
        }
    }
}
