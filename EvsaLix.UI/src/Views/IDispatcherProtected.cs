/*
 * Exposes the WPF Dispatcher of the implementing object.
 */
using System.Windows.Threading;

namespace EvsaLix.UI.Views
{
    public interface IDispatcherProtected
    {
        Dispatcher Dispatcher { get; }
    }
}
