using EvsaLix.Extensions;

namespace EvsaLix.Configuration
{
    /// <summary>
    /// Defines frame saving options
    /// </summary>
    public class FrameSaveOptions
    {
        /// <summary>
        /// Specifies a handler for progress changes during file save
        /// </summary>
        public ProgressChangeHandlerDelegate? ProgressChangeHandler { get; set; }
    }
}
