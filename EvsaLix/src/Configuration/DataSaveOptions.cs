using EvsaLix.Extensions;

namespace EvsaLix.Configuration
{
    /// <summary>
    /// Defines data saving options
    /// </summary>
    public class DataSaveOptions
    {
        /// <summary>
        /// Specifies a handler for progress changes during file save
        /// </summary>
        public ProgressChangeHandlerDelegate? ProgressChangeHandler { get; set; }

        /// <summary>
        /// Specifies if settings should also be saved with the file
        /// </summary>
        public bool IncludeSettings { get; set; }

        /// <summary>
        /// Specifies if file being saved should be overwritten if it already exists
        /// </summary>
        public bool Overwrite { get; set; }
    }
}
