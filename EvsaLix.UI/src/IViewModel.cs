/*
 * Base view model contract: property-change and error notification, async disposal with notice,
 * plus a help context, a logger and a dispatcher invoker for UI work.
 */
using System.ComponentModel;

using EvsaLix.Diagnostics;
using EvsaLix.Extensions;

namespace EvsaLix.UI;

public interface IViewModel : INotifyPropertyChanged, IDataErrorInfo, INotifyDataErrorInfo, INotifyAsyncDisposed, ICompositeAsyncDisposable
{
	HelpContext HelpContext { get; set; }

	IAppLogger Logger { get; }

	DispatcherInvoker UserInterfaceTask { get; }
}
