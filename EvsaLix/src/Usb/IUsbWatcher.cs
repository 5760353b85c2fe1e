/*
 * Watches USB devices by one id or a list of ids, raising insertion and removal events while
 * Active, until StopWatch.
 */
namespace EvsaLix.Usb
{
    public interface IUsbWatcher
    {
        event EventHandler<UsbDeviceEventArgs> DeviceInserted;
        event EventHandler<UsbDeviceEventArgs> DeviceRemoved;

        Task StartWatch(string id);

        Task StartWatch(IList<string> idList);

        bool Active { get; }

        void StopWatch();
    }
}
