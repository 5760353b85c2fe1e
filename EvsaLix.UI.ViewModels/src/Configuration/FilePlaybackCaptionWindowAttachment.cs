using System;
using System.IO;
using EvsaLix.Configuration;
using EvsaLix.Extensions;
using EvsaLix.UI.UserInput;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Configuration
{
    /// <summary>
    /// A window attachment that sets the caption to the loaded file via opened.
    /// </summary>
    /// <seealso cref="DisposableBase" />
    /// <seealso cref="EvsaLix.UI.Views.IWindowAttachment" />
    public class FilePlaybackCaptionWindowAttachment : DisposableBase, IWindowAttachment
    {
        private IShell _shell;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilePlaybackCaptionWindowAttachment"/> class.
        /// </summary>
        /// <param name="persistenceFactory">The persistence factory.</param>
        /// <exception cref="System.ArgumentNullException">persistenceFactory</exception>
        public FilePlaybackCaptionWindowAttachment(IPersistenceFactory persistenceFactory)
        {
            if (ReferenceEquals(persistenceFactory, null))
            {
                throw new ArgumentNullException(nameof(persistenceFactory));
            }

            HookData(persistenceFactory);
        }

        /// <summary>
        /// Sets the window.
        /// </summary>
        /// <param name="shell">The shell.</param>
        /// <exception cref="ArgumentNullException">window</exception>
        public void AttachToWindow(IShell shell)
        {
            _shell = shell ?? throw new ArgumentNullException(nameof(shell));
        }

        private void HookData(IPersistenceFactory persistenceFactory)
        {
            const PersistenceType pt = PersistenceType.Playback;
            IFileOperationHandler fileOperationHandler = persistenceFactory.GetFileOperationHandler(pt);

            // Playback files only update the caption when opened, since this handler is never used
            // for saving.
            fileOperationHandler.Opened.Subscribe(SetCaption).DisposeWith(this);
        }

        private void SetCaption(string filePath)
        {
            // The caption is built from the file name alone, shortened to 35 characters, the same
            // as the data-file caption.
            string task = Path.GetFileName(filePath);

            //  Notify
            ((IWindowCaption)_shell)?.SetCaption(PathDisplay.ShortenPathForDisplay(task, 35));
        }
    }
}
