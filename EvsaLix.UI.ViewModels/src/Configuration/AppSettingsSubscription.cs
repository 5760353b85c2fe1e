using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using EvsaLix.Configuration;
using EvsaLix.Extensions;

namespace EvsaLix.UI.Configuration
{
    /// <summary>
    /// A collection of <see cref="IDisposable"/> objects representing a <see cref="SettingPath"/>
    /// and 
    /// <see cref="IOneWayState"/> subscription that allows for easy binding or attaching of observable
    /// values. Based on the path, this class handles value persistence and reporting.
    /// </summary>
    /// <seealso cref="EvsaLix.Extensions.DisposableBase" />
    public sealed class AppSettingsSubscription : DisposableBase, IDirectState, ISubscribableState
    {
        private readonly IObservable<SettingChange> _nodeChangeSubscription;
        private readonly IAppSettings _settings;
        private readonly SettingBypass _bypass;
        private readonly List<IDisposable> _disposables = new List<IDisposable>();
        private readonly object _gate = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="AppSettingsSubscription"/> class.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="path">The path.</param>
        /// <exception cref="ArgumentNullException">
        /// settings
        /// or
        /// path
        /// </exception>
        public AppSettingsSubscription(IAppSettings settings, SettingPath path)
        {
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            Path = path ?? throw new ArgumentNullException(nameof(path));

            _bypass = new SettingBypass();
            // Only changes to this exact path, or to the root, are passed on; a root change stands
            // for a reload of everything. Publish and RefCount share one upstream subscription
            // among all hooked keys.
            _nodeChangeSubscription = _settings
                .SettingChanged
                .Where(sc => sc.Path == Path || sc.Path == SettingPath.Root)
                .Publish()
                .RefCount();

            //  Register the disposable.
            Disposable
                .Create(
                    () =>
                        {
                            // Disposing a hook removes it from the list through
                            // RegisterDisposable, so a snapshot is iterated to avoid changing the
                            // list during enumeration.
                            foreach (IDisposable disposable in _disposables.ToList())
                            {
                                disposable.Dispose();
                            }
                        })
                .DisposeWith(this);
        }

        /// <summary>
        /// Gets the path of this subscription.
        /// </summary>
        public SettingPath Path { get; }

        /// <summary>
        /// Subscribes to the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public AppSettingsSubscription Subscribe(SettingPath path)
        {
            // The child shares the same settings store; its path is this path combined with the
            // given one.
            return new AppSettingsSubscription(_settings, Path.Combine(path));
        }
        

        #region ISubscribableState

        /// <summary>
        /// Attaches an observable value from setting value set (push) by the setting system 
        /// and report back changed values.
        /// </summary>
        /// <typeparam name="T">The type of value being managed.</typeparam>
        /// <param name="key">The key the value resides with in the collection.</param>
        /// <param name="observable">The observable value is reported back to whatever owner is interested in it.</param> 
        /// <param name="setter">The setter that the settings manager uses to set values.</param>
        /// <param name="defaultValue">The default value to use if the setting value does not exist.</param>
        /// <returns>
        /// A disposable object. Use this to unsubscribe from value changes from the settings manager.
        /// </returns>
        /// <exception cref="ObjectDisposedException">
        /// </exception>
        public IDisposable Subscribe<T>(
            string key,
            IObservable<T> observable,
            Action<T> setter,
            T defaultValue)
        {
            lock (_gate)
            {
                // Subscribing after disposal would register hooks that are never torn down, so it
                // is refused.
                if (IsDisposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }

                //  Initial setting: Get the value of the key and post it to the observers.
                setter(this.GetOrSetDefault(key, defaultValue));

                //  Now hook up our change capture of the value and two-way sync.
                return HookUpObservable(key, observable, setter, defaultValue);
            }
        }

        /// <summary>
        /// Attaches a function to get and set a value value to and from the settings.
        /// </summary>
        /// <typeparam name="T">The type of value being managed.</typeparam>
        /// <param name="key">The key the value resides with in the collection.</param>
        /// <param name="getter">The getter function used for queries on the value.</param>
        /// <param name="setter">The setter that the settings manager uses to set values.</param>
        /// <param name="defaultValue">The default value to use if the setting value does not exist.</param>
        /// <returns>
        /// A disposable object. Use this to unsubscribe from value changes from the settings manager.
        /// </returns>
        public IDisposable Subscribe<T>(
            string key,
            Func<T> getter,
            Action<T> setter,
            T defaultValue)
        {
            lock (_gate)
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }

                //  Initial setting: Get the value of the key and post it to the observers.
                setter(this.GetOrSetDefault(key, defaultValue));

                //  Now hook up our change capture of the value and two-way sync.
                return HookUpOneWay(key, getter, setter, defaultValue);
            }
        }

        /// <summary>
        /// Subscribes on the settings to changes made to a particular
        /// setting and reports the current state to the observer.
        /// </summary>
        /// <typeparam name="T">The type of value being managed.</typeparam>
        /// <param name="settingKey">The key the value resides with in the collection.</param>
        /// <param name="handler">The getter function used for queries on the value.</param>
        /// <param name="defaultValue">The default value to use if the setting value does not exist.</param>
        /// <returns>
        /// A disposable object. Use this to unsubscribe from value changes from the settings manager.
        /// </returns>
        /// <exception cref="ObjectDisposedException">GetType().Name</exception>
        public IDisposable SubscribeReadOnly<T>(
            string settingKey,
            Action<T> handler,
            T defaultValue)
        {
            lock (_gate)
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }

                //  Initial setting: Get the value of the key and post it to the observers.
                handler(this.GetValue(settingKey, defaultValue));

                //  Now hook up our change capture of the value and two-way sync.
                return HookUpReadOnly(settingKey, handler, defaultValue);
            }
        }

        /// <summary>
        /// Gets the value fromthe underlying settings data using this subscription's <see cref="Path"/>
        /// and the indicated setting path. If the value does not exist, the value is set to
        /// the provided default value.
        /// </summary>
        /// <typeparam name="T">The type of value who is being queried</typeparam>
        /// <param name="settingKey">The setting key to use.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The value from the underlying settings data as indicated by this instance's
        /// <see cref="Path"/> or if the value does not exist, uses the provided default value
        /// and sets the underying data to the default value.</returns>
        private T GetOrSetDefault<T>(string settingKey, T defaultValue)
        {
            // A missing key is written back with the default, so the store holds a value after the
            // first read and later reads agree with it.
            if (!_settings.TryGetValue(Path, settingKey, out T currentValue))
            {
                currentValue = defaultValue;

                //  If the value was successful, we need to set it so the value is set and no
                //  subsequent calls load the default.
                _settings.SetValue(Path, settingKey, defaultValue);
            }

            return currentValue;
        }

        /// <summary>
        /// Gets the value fromthe underlying settings data using this subscription's <see cref="Path"/>
        /// and the indicated setting path. If the value does not exist, retuns the default value.
        /// </summary>
        /// <typeparam name="T">The type of value ot retrieve.</typeparam>
        /// <param name="settingKey">The setting key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>
        /// The value from the underlying settings data as indicated by this instance's
        /// <see cref="Path"/> or if the value does not exist, retuns the provided default value.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// The type must be a primitive, string or enum type.
        /// </exception>
        public T GetValue<T>(string settingKey, T defaultValue)
        {
            if (!_settings.TryGetValue(Path, settingKey, out T currentValue))
            {
                currentValue = defaultValue;
            }

            return currentValue;
        }

        /// <summary>
        /// Attempts to get the value fromthe underlying settings data using this subscription's <see cref="Path"/>
        /// and the indicated setting path.
        /// </summary>
        /// <typeparam name="T">The type of value ot retrieve.</typeparam>
        /// <param name="settingKey">The setting key.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// True if value exists, false otherwise.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// The type must be a primitive, string or enum type.
        /// </exception>
        public bool TryGetValue<T>(string settingKey, out T value)
        {
            return _settings.TryGetValue(Path, settingKey, out value);
        }

        /// <summary>
        /// Sets the value in the collection specified by this subscription's <see cref="Path"/> and
        /// the provided setting key.
        /// </summary>
        /// <typeparam name="T">The type of value being managed.</typeparam>
        /// <param name="settingKey">The setting key.</param>
        /// <param name="value">The value.</param>
        public void SetValue<T>(string settingKey, T value)
        {
            _settings.SetValue(Path, settingKey, value);
        }


        /// <summary>
        /// Hooks up the change handler that handles updating the setter when a change
        /// has been made by an outside entity.
        /// </summary>
        private IDisposable HookUpChangeHandler<T>(string key, Action<T> setter, T defaultValue)
        {
            return _nodeChangeSubscription
                .Where(sc => (sc.Key == key) || string.IsNullOrEmpty(sc.Key))
                .Subscribe(s =>
                    {
                        // While this subscription is itself writing the key, the change it raises
                        // is ignored, so the setter is not called back with its own value.
                        if (_bypass.IgnoreKey(key))
                        {
                            return;
                        }

                        // A missing key, or a root or whole-node change with an empty key,
                        // re-reads the value and falls back to the default without storing it.
                        setter(_settings.TryGetValue(Path, key, out T newStringValue)
                        ? newStringValue
                        : defaultValue);
                    });
        }

        /// <summary>
        /// Hooks up the synchronization objects between the incoming observable
        /// and the setter and the observable and the settings collection.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="observable"></param>
        /// <param name="setter"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private IDisposable HookUpObservable<T>(
            string key,
            IObservable<T> observable,
            Action<T> setter,
            T defaultValue)
        {
            // One composite holds both directions, so disposing the returned handle stops both the
            // incoming and the outgoing sync together.
            var disposable = new CompositeDisposable();
            disposable.Add(HookUpChangeHandler(key, setter, defaultValue));

            //  Sync any observer : When this value changes, update the observable.
            disposable.Add(
                observable.Subscribe(
                    sv =>
                        {
                            // The write is wrapped in a bypass so the change handler above skips
                            // the echo of this same value.
                            using (_bypass.GetKeyBypass(key))
                            {
                                _settings.SetValue(Path, key, sv);
                            }
                        }));
        
            return RegisterDisposable(disposable);
        }

        /// <summary>
        /// Hooks up the one way synchronization for the setting.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="getter"></param>
        /// <param name="setter"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private IDisposable HookUpOneWay<T>(
            string key,
            Func<T> getter,
            Action<T> setter,
            T defaultValue)
        {
            var disposable = new CompositeDisposable();
            disposable.Add(HookUpChangeHandler(key, setter, defaultValue));
            // In one-way mode the getter is polled only when the settings persist, not on every
            // change of the source.
            disposable.Add(
                _settings.Persisting.Subscribe(
                    _ =>
                        {
                            using (_bypass.GetKeyBypass(key))
                            {
                                _settings.SetValue(Path, key, getter());
                            }
                        }));

            return RegisterDisposable(disposable);
        }

        /// <summary>
        /// Hooks up the one way only read series for the setting,
        /// that reports the current value to the handler when it changes.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <param name="handler"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private IDisposable HookUpReadOnly<T>(string key, Action<T> handler, T defaultValue)
        {
            // Unlike the two-way hooks, this filters on the exact path and key and uses the
            // unshared stream, so root and empty-key changes are not reported here.
            CompositeDisposable disposable = new CompositeDisposable();

            disposable.Add(
                _settings.SettingChanged
                    .Where(s => s.Path == Path && s.Key == key)
                    .Subscribe(
                        s => handler(this.GetValue(key, defaultValue))));

            return RegisterDisposable(disposable);
        }

        /// <summary>
        /// Registers the disposable.
        /// </summary>
        /// <param name="disposable"></param>
        /// <returns></returns>
        private IDisposable RegisterDisposable(CompositeDisposable disposable)
        {
            // Callers are inside the _gate lock here, so the list is not guarded again. The
            // removal below takes the lock itself because disposal may come from any thread.
            _disposables.Add(disposable);
            disposable.Add(
                Disposable.Create(
                    () =>
                        {
                            lock (_gate)
                            {
                                _disposables.Remove(disposable);
                            }
                        }));
            return disposable;
        }
        #endregion

        #region - ISubscriptionState impl -
        ISubscribableState ISubscribableState.Subscribe(SettingPath path)
        {
            return Subscribe(path);
        }
        #endregion

        #region - IDirectState -

        IDirectState IDirectState.Subscribe(SettingPath settingPath)
        {
            return Subscribe(settingPath);
        }

        #endregion

        //  Used to tell us when we shouldn't publish on our publisher.
        private class SettingBypass
        {
            readonly Dictionary<string, int> _bypasses = new Dictionary<string, int>();
            readonly object _gate = new object();

            /// <summary>
            /// Only one bypass per key can be held at a time; a second nested or concurrent bypass
            /// for the same key makes Dictionary.Add throw.
            /// </summary>
            public IDisposable GetKeyBypass(string key)
            {
                lock (_gate)
                {
                    _bypasses.Add(key, 1);

                    return Disposable.Create(() => RemoveKey(key));
                }
            }

            public bool IgnoreKey(string key)
            {
                lock (_gate)
                {
                    return _bypasses.ContainsKey(key);
                }
            }

            private void RemoveKey(string key)
            {
                lock (_gate)
                {
                    if (_bypasses.ContainsKey(key))
                    {
                        _bypasses.Remove(key);
                    }
                }
            }
        }
    }
}
