/*
 * A disposable UI request that carries an alert message.
 */
using EvsaLix.UI.UserInput;

namespace EvsaLix.UI.Requests;

public interface IAlertRequest : IUIRequest, IDisposable
{
	AlertMessage Alert { get; }
}
