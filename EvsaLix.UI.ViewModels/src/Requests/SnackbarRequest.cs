/*
 * Carries a snackbar message as a UI request for the named host. The priority is always Normal,
 * since the constructor takes none. Send creates and posts the request in one call; a null hub
 * falls back to UIRequestHub.Default in UIRequest.Send.
 */
using EvsaLix.Extensions;
using EvsaLix.UI.UserInput;

namespace EvsaLix.UI.Requests
{
    public class SnackbarRequest : UIRequest
    {
        public SnackbarRequest(SnackbarMessage snackbarMessage, string host = "MainInputProvider")
            : base(UserInputPriority.Normal, host)
        {
            this.SnackbarMessage = snackbarMessage ?? throw new System.ArgumentNullException(nameof(snackbarMessage));
        }

        public SnackbarMessage SnackbarMessage { get; }

        public static SnackbarRequest Send(SnackbarMessage snackbarMessage, string host = "MainInputProvider", UIRequestHub hub = null)
        {
            var request = new SnackbarRequest(snackbarMessage, host);
            request.Send(hub);

            return request;
        }
    }
}
