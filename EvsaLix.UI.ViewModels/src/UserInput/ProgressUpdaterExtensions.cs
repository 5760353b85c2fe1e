/*
 * Adapts an IProgressUpdater to the IProgressChangeHandler interface, so progress reports update
 * the updater's Progress. The extension method rejects a null updater before wrapping it, while
 * the bridge constructor does no check of its own.
 */
using System;

namespace EvsaLix.UI.UserInput
{
    public sealed class ProgressUpdaterProgressChangeHandlerBridge : EvsaLix.IProgressChangeHandler
    {
        private readonly IProgressUpdater _progressUpdater;

        public ProgressUpdaterProgressChangeHandlerBridge(IProgressUpdater progressUpdater)
        {
            _progressUpdater = progressUpdater;
        }

        /// <summary>
        /// The first report switches an indeterminate updater to determinate. NormalizedPercentage
        /// is then written to Progress, which ProgressLightbox clamps to 0..1.
        /// </summary>
        public void HandleProgressChange(EvsaLix.Progress progress)
        {
            if (this._progressUpdater.Indeterminate)
            {
                this._progressUpdater.Indeterminate = false;
            }
            this._progressUpdater.Progress = progress.NormalizedPercentage;
        }
    }

    public static class ProgressUpdaterExtensions
    {
        public static EvsaLix.IProgressChangeHandler GetProgressChangeHandler(this IProgressUpdater progressUpdater)
        {
            if (progressUpdater is null)
            {
                throw new ArgumentNullException(nameof(progressUpdater));
            }

            return new ProgressUpdaterProgressChangeHandlerBridge(progressUpdater);
        }
    }
}
