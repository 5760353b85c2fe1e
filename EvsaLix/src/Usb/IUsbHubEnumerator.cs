namespace EvsaLix.Usb
{
    public interface IUsbHubEnumerator
    {
        // given a device identifier, inspect the associated expanded hubs and return a list of edge hubs which have direct comms to that device
        // one row per expanded hub
        Task<IReadOnlyList<UsbDeviceNode>> FindDevices(UsbDeviceIdentifier identifier);

        // given a device descriptor, return an edge hub used to access that device
        Task<UsbDeviceNode> FindRouteToDevice(UsbDeviceDescriptor descriptor);
    }
}
