using System;
using System.IO;
using System.Reactive.Disposables;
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
    public class FileCaptionWindowAttachment : DisposableBase, IWindowAttachment
    {
        private IShell _shell;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileCaptionWindowAttachment"/> class.
        /// </summary>
        /// <param name="persistenceFactory">The persistence factory.</param>
        /// <exception cref="System.ArgumentNullException">persistenceFactory</exception>
        public FileCaptionWindowAttachment(IPersistenceFactory persistenceFactory)
        {
            if (ReferenceEquals(persistenceFactory, null))
            {
                throw new ArgumentNullException(nameof(persistenceFactory));
            }

            // The handlers are wired before any shell is attached; events raised before
            // AttachToWindow change no caption.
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
            const PersistenceType pt = PersistenceType.Data;
            IFileOperationHandler fileOperationHandler = persistenceFactory.GetFileOperationHandler(pt);

            // Opening, saving and saving-as all update the caption, since each can change which
            // file is current. The subscriptions end when this object is disposed.
            fileOperationHandler.Opened.Subscribe(SetCaption).DisposeWith(this);
            fileOperationHandler.Saved.Subscribe(SetCaption).DisposeWith(this);
            fileOperationHandler.SavedAs.Subscribe(SetCaption).DisposeWith(this);
        }

        private void SetCaption(string filePath)
        {
            // Only the file name is shown, without the directory, and it is then shortened to at
            // most 35 characters for display.
            string task = Path.GetFileName(filePath);

            //  Notify
            ((IWindowCaption)_shell)?.SetCaption(PathDisplay.ShortenPathForDisplay(task, 35));
        }
    }
}
