/*
 * Creates the shell's user-input services. Folder, open-file and save-file browsers are built with
 * no arguments, while message boxes, progress updaters and dialog hosts are bound to a host
 * string. A dialog host receives this factory itself plus a launcher for the same host.
 */
using System;
using EvsaLix.UI.UserInput;
using EvsaLix.UI.ViewModels;

namespace EvsaLix.UI.Shell.UserInput
{
    public class DefaultUserInputFactory : IUserInputFactory
    {
        private readonly ILightboxLauncherFactory _lightboxLauncherFactory;

        /// <summary>
        /// The launcher factory is needed by BuildDialogHost, so a null argument fails here rather
        /// than on the first dialog host request.
        /// </summary>
        public DefaultUserInputFactory(ILightboxLauncherFactory lightboxLauncherFactory)
        {
            _lightboxLauncherFactory = lightboxLauncherFactory ?? throw new ArgumentNullException(nameof(lightboxLauncherFactory));
        }

        public IFolderBrowser BuildFolderBrowser()
        {
            return new WindowsFolderBrowser();
        }

        public IMessageBox BuildMessageBox(string host)
        {
            return new LightboxMessageBox(host);
        }

        public IOpenFileBrowser BuildOpenFileBrowser()
        {
            return new WindowsOpenFileBrowser();
        }

        public IProgressUpdater BuildProgressUpdator(string host)
        {
            return new ProgressLightbox(host);
        }

        public ISaveFileBrowser BuildSaveFileBrowser()
        {
            return new WindowsSaveFileBrowser();
        }

        public IDialogHost BuildDialogHost(string host)
        {
            // Passes this factory so the dialog host can build further inputs, and requests a
            // launcher for the given host on every call.
            return new DialogHost(host, this, _lightboxLauncherFactory.CreateLauncherForHost(host));
        }
    }
}
