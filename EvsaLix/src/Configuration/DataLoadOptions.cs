using EvsaLix.Extensions;

namespace EvsaLix.Configuration
{
    /// <summary>
    /// Defines data loading options
    /// </summary>
    public class DataLoadOptions
    {
        /// <summary>
        /// Specifies if settings should also be loaded
        /// </summary>
        public bool IncludeSettings { get; set; }

        /// <summary>
        /// Specifies a handler for progress changes during file load
        /// </summary>
        public ProgressChangeHandlerDelegate? ProgressChangeHandler { get; set; }
    }
}
