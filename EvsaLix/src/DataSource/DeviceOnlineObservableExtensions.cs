namespace EvsaLix.DataSource
{
    using System;
    using System.Reactive;
    using System.Reactive.Linq;

    /// <summary>
    /// Provides Rx observable wrappers for device online events.
    /// </summary>
    public static class DeviceOnlineObservableExtensions
    {
        /// <summary>
        /// Observes state changes (online/offline) on the specified device.
        /// </summary>
        /// <param name="deviceOnline">The device online instance.</param>
        public static IObservable<bool> ObserveOnlineChanged(this IDeviceOnline deviceOnline)
            => AsyncEventHandlerObservable.Create<DeviceOnlineEventArgs, bool>(
                h => deviceOnline.OnlineChanged += h,
                h => deviceOnline.OnlineChanged -= h,
                args => args.IsOnline);

        /// <summary>
        /// Observes positive transitions (offline -> online) on the specified device.
        /// </summary>
        /// <param name="deviceOnline">The device online instance.</param>
        public static IObservable<Unit> ObserveOnline(this IDeviceOnline deviceOnline)
            => deviceOnline.ObserveOnlineChanged()
                .Where(online => online)
                .Select(_ => Unit.Default);

        /// <summary>
        /// Observes negative transitions (online -> offline) on the specified device.
        /// </summary>
        /// <param name="deviceOnline">The device online instance.</param>
        public static IObservable<Unit> ObserveOffline(this IDeviceOnline deviceOnline)
            => deviceOnline.ObserveOnlineChanged()
                .Where(online => !online)
                .Select(_ => Unit.Default);
    }
}
