/*
 * Bundles the user-input surfaces for one named host. The snackbar, alert bar and lightbox
 * launcher are fixed at construction. Message boxes and progress updaters come from the factory,
 * keyed by the same host string.
 */
using System;

using EvsaLix.Extensions;
using EvsaLix.UI.UserInput;

namespace EvsaLix.UI.ViewModels {
    public class DialogHost : DisposableBase, IDialogHost {
        private readonly string _host;
        private readonly IUserInputFactory _userInputFactory;

        public DialogHost(string host, IUserInputFactory userInputFactory, ILightboxLauncher lightboxLauncher) {
            if (String.IsNullOrWhiteSpace(host)) {
                throw new ArgumentException("Value cannot be null or whitespace.", "host");
            }

            _host = host;
            _userInputFactory = userInputFactory ?? throw new ArgumentNullException("userInputFactory");

            Snackbar = new EvsaLix.UI.UserInput.Snackbar(host);
            LightboxLauncher = lightboxLauncher;
            AlertBar = new AlertBar(host);
        }

        /// <summary>
        /// Each read calls the factory again instead of caching, so a caller that needs one message
        /// box across several steps should keep the reference.
        /// </summary>
        public IMessageBox MessageBox {
            get { return _userInputFactory.BuildMessageBox(_host); }
        }

        public ISnackbar Snackbar { get; }
        public IAlertBar AlertBar { get; }

        public IProgressUpdater NewProgressUpdater() {
            return _userInputFactory.BuildProgressUpdator(_host);
        }

        public ILightboxLauncher LightboxLauncher { get; }
    }
}
