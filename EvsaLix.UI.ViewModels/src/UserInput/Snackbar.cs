using System;
using EvsaLix.UI.Requests;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Sends snackbar messages to one fixed host.
    /// </summary>
    public class Snackbar : ISnackbar
    {
        private readonly string _host;

        public Snackbar(string host)
        {
            _host = host ?? throw new ArgumentNullException(nameof(host));
        }

        public void ShowSnackbarMessage(SnackbarMessage message)
        {
            SnackbarRequest.Send(message, _host);
        }
    }
}
