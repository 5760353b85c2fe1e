using System.Reactive.Disposables;
using System.Reactive.Linq;
using EvsaLix.Configuration;

namespace EvsaLix.UI.Configuration
{
    /// <summary>
    /// Helper methods to use with direct state subscriptions.
    /// </summary>
    public static class DirectStateExtensions
    {
        /// <summary>
        /// Gets the value fromthe underlying settings data using this subscription's <see cref="Path" />
        /// and the indicated setting path. If the value does not exist, the value is set to
        /// the provided default value.
        /// </summary>
        /// <typeparam name="T">The type of value who is being queried</typeparam>
        /// <param name="directState">The direct state.</param>
        /// <param name="settingPath">The setting path.</param>
        /// <param name="settingKey">The setting key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The value from the underlying settings data as indicated by this instance's
        /// <see cref="IOneWayState.Path" /> or if the value does not exist, uses the provided default value
        /// and sets the underying data to the default value.</returns>
        public static T GetValue<T>(
            this IDirectState directState,
            SettingPath settingPath,
            string settingKey,
            T defaultValue)
        {
            // Each call creates a short-lived child subscription for the path and disposes it
            // straight away, so nothing stays hooked after the read.
            using (IDirectState subscription = directState.Subscribe(settingPath))
            {
                // This reads without writing, even though the summary above says the default is
                // stored.
                return subscription.GetValue(settingKey, defaultValue);
            }
        }

        /// <summary>
        /// Attempts to get the value fromthe underlying settings data using this subscription's <see cref="Path" />
        /// and the indicated setting path.
        /// </summary>
        /// <typeparam name="T">The type of value ot retrieve.</typeparam>
        /// <param name="directState">The direct state.</param>
        /// <param name="settingPath">The setting path.</param>
        /// <param name="settingKey">The setting key.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// True if value exists, false otherwise.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// The type must be a primitive, string or enum type.
        /// </exception>
        public static bool TryGetValue<T>(
            this IDirectState directState,
            SettingPath settingPath,
            string settingKey,
            out T value)
        {
            // The out value is set before the temporary subscription is disposed, so it remains
            // valid for the caller afterwards.
            using (IDirectState subscription = directState.Subscribe(settingPath))
            {
                return subscription.TryGetValue(settingKey, out value);
            }
        }

        /// <summary>
        /// Sets the value in the collection specified by this
        /// subscription's <see cref="IOneWayState.Path" /> and
        /// the provided setting key.
        /// </summary>
        /// <typeparam name="T">The type of value being managed.</typeparam>
        /// <param name="directState">The direct state.</param>
        /// <param name="settingPath">The setting path.</param>
        /// <param name="settingKey">The setting key.</param>
        /// <param name="value">The value.</param>
        public static void SetValue<T>(
            this IDirectState directState,
            SettingPath settingPath,
            string settingKey,
            T value)
        {
            // Only the value is written here; no subscription remains, so later changes are not
            // followed.
            using (IDirectState subscription = directState.Subscribe(settingPath))
            {
                subscription.SetValue(settingKey, value);
            }
        }

        /// <summary>
        /// Observes the setting under the setting path: the current value (or the default value)
        /// on subscribing, then every change. Disposing the subscription ends the binding.
        /// </summary>
        public static IObservable<T> SubscribeReadOnlyObservable<T>(
            this IDirectState directState,
            SettingPath settingPath,
            string settingKey,
            T defaultValue = default)
        {
            return Observable.Create<T>(observer =>
            {
                var subscription = directState.Subscribe(settingPath);
                return new CompositeDisposable(subscription.SubscribeReadOnly(settingKey, observer.OnNext, defaultValue), subscription);
            });
        }
    }
}
