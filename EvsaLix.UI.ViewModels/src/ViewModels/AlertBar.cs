/*
 * Shows alert messages by passing each one to AlertRequest.Send, along with the host string fixed
 * at construction and a priority that defaults to low.
 */
namespace EvsaLix.UI.ViewModels;

using System;
using EvsaLix.UI.Requests;
using EvsaLix.UI.UserInput;

public class AlertBar : IAlertBar
{
    private readonly string _host;

    public AlertBar(string host)
    {
        _host = host ?? throw new ArgumentNullException(nameof(host));
    }

    public IDisposable ShowAlert(AlertMessage message, UserInputPriority priority = UserInputPriority.Low)
    {
        return AlertRequest.Send(message, _host, priority);
    }
}
