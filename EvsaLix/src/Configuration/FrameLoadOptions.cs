using EvsaLix.Extensions;

namespace EvsaLix.Configuration
{
    /// <summary>
    /// Defines frame loading options
    /// </summary>
    public class FrameLoadOptions
    {
        /// <summary>
        /// Specifies a handler for progress changes during file load
        /// </summary>
        public ProgressChangeHandlerDelegate? ProgressChangeHandler { get; set; }
    }
}
