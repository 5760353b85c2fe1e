/*
 * Wraps an alert message as a UI request addressed to a host by name, with a priority. Send builds
 * the request and posts it in one step, using the given hub or the default hub when none is
 * passed. Disposing cancels the request unless it has already been handled.
 */
using EvsaLix.Extensions;
using EvsaLix.UI.UserInput;

namespace EvsaLix.UI.Requests
{
    public sealed class AlertRequest : UIRequest, IAlertRequest, System.IDisposable
    {
        public AlertRequest(AlertMessage alertMessage, string host = "MainInputProvider", UserInputPriority priority = UserInputPriority.Normal)
            : base(priority, host)
        {
            this.Alert = alertMessage ?? throw new System.ArgumentNullException(nameof(alertMessage));
        }

        public AlertMessage Alert { get; }

        public static AlertRequest Send(AlertMessage alertMessage, string host = "MainInputProvider", UserInputPriority priority = UserInputPriority.Normal, UIRequestHub hub = null)
        {
            var request = new AlertRequest(alertMessage, host, priority);
            request.Send(hub);

            return request;
        }

        public void Dispose()
        {
            this.Cancel();
        }
    }
}
