using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using EvsaLix.Configuration;
using EvsaLix.Extensions;

namespace EvsaLix.UI.Configuration
{
    /// <summary>
    /// A <see cref="ISubscribableState"/> implementation that supports triggers the action for
    /// a defined state.
    /// </summary>
    public class StateSubscription : DisposableBase, ISubscribableState
    {
        private readonly List<IDisposable> _disposables = new();
        private readonly IObservable<IPersistentStateDictionary> _load;
        private readonly IStateBroadcaster _stateBroadcaster;
        private readonly string _stateKey;
        private readonly IObservable<IPersistentStateDictionary> _store;
        private readonly object _gate = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="StateSubscription"/>.
        /// </summary>
        /// <param name="stateBroadcaster">Allows to call back other instances.</param>
        /// <param name="path">The state path to observe.</param>
        /// <param name="stateKey">The target state key.</param>
        public StateSubscription(IStateBroadcaster stateBroadcaster, SettingPath path, string stateKey)
        {
            if (string.IsNullOrWhiteSpace(stateKey))
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(stateKey));

            _stateBroadcaster = stateBroadcaster ?? throw new ArgumentNullException(nameof(stateBroadcaster));
            _stateKey = stateKey;
            Path = path;

            // Store and load streams are scoped to the state key; every registration on this
            // instance shares them.
            var storeState = stateBroadcaster.StoreStateForKey(stateKey);
            var loadState = stateBroadcaster.LoadStateForKey(stateKey);
            // Saving creates the nested path when it is missing, so writes always have a
            // dictionary to go into.
            _store = storeState.Select(n => n.State.GetOrCreateStateAtPath(path));
            // Loading never creates nodes; a missing path yields an empty dictionary, and each
            // setting falls back to its default.
            _load = loadState.Select(n => n.State.GetStateAtPathOrEmpty(path));

            // Disposing this instance disposes every remaining registration. A snapshot is used
            // because each dispose removes itself from the list.
            Disposable.Create(() =>
                {
                    foreach (var disp in _disposables.ToList())
                    {
                        disp.Dispose();
                    }
                })
                .DisposeWith(this);
        }

        /// <summary>
        /// The current state path.
        /// </summary>
        public SettingPath Path { get; }

        /// <summary>
        /// Synchronizes a static member with the persisted state.
        /// </summary>
        /// <param name="settingKey">The setting key in the state dictionary.</param>
        /// <param name="valueGetter">How to get the value.</param>
        /// <param name="valueSetter">How to set the value.</param>
        /// <param name="defaultValue">The default value if there is no persisted state.</param>
        /// <typeparam name="T">The setting data type.</typeparam>
        /// <returns>An <see cref="IDisposable"/> to stop subscriptions.</returns>
        public IDisposable Subscribe<T>(string settingKey, Func<T> valueGetter, Action<T> valueSetter, T defaultValue)
        {
            if (valueGetter == null) throw new ArgumentNullException(nameof(valueGetter));
            if (valueSetter == null) throw new ArgumentNullException(nameof(valueSetter));
            
            // The default is applied at once, so the member holds a defined value before any state
            // has loaded.
            valueSetter(defaultValue);
            var disposable = new CompositeDisposable
            {
                _store
                    .Subscribe(s => s[settingKey] = valueGetter()),
                _load
                    .Subscribe(s =>
                    {
                        s.TryApplyValue(settingKey, valueSetter, defaultValue);
                    })
            };
            
            // Unlike the other overloads, this one does not reject calls after disposal.
            lock (_gate)
            {
                RegisterDisposable(disposable);
            }
            return disposable;
        }

        /// <summary>
        /// Synchronizes a static member with the persisted state. Consecutive changes of the observable.
        /// </summary>
        /// <param name="settingKey">The setting key in the state dictionary.</param>
        /// <param name="valueGetter">How to get the value.</param>
        /// <param name="valueSetter">How to set the value.</param>
        /// <param name="defaultValue">The default value if there is no persisted state.</param>
        /// <typeparam name="T">The setting data type.</typeparam>
        /// <returns>An <see cref="IDisposable"/> to stop subscriptions.</returns>
        public IDisposable Subscribe<T>(string settingKey, IObservable<T> valueGetter, Action<T> valueSetter, T defaultValue)
        {
            lock (_gate)
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }

                // The check and the registration share one lock, so disposal cannot slip in
                // between them.
                return HookUpObservable(settingKey, valueGetter, valueSetter, defaultValue);
            }
        }

        /// <summary>
        /// Subscribe to executing an action set when this setting is loaded and every time the child state settings change.
        /// </summary>
        /// <param name="settingKey">The setting key in the state dictionary.</param>
        /// <param name="valueHandler">Handles the setting value.</param>
        /// <param name="defaultValue">The default value if there is no persisted state.</param>
        /// <typeparam name="T">The setting data type.</typeparam>
        /// <returns>An <see cref="IDisposable"/> to stop subscriptions.</returns>
        public IDisposable SubscribeReadOnly<T>(string settingKey, Action<T> valueHandler, T defaultValue)
        {
            lock (_gate)
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }

                return HookUpReadOnly(settingKey, valueHandler, defaultValue);
            }
        }

        /// <inheritdoc />
        ISubscribableState ISubscribableState.Subscribe(SettingPath path)
        {
            // Explicit implementation that hands back the concrete child subscription through the
            // interface type.
            return Subscribe(path);
        }

        /// <summary>
        /// Synchronizes an asynchronous computation with the persisted state. Consecutive changes of the observable.
        /// </summary>
        /// <param name="key">The setting key in the state dictionary.</param>
        /// <param name="observable">The observable.</param>
        /// <param name="setter">How to set the value.</param>
        /// <param name="defaultValue">The default value if there is no persisted state.</param>
        /// <typeparam name="T">The setting data type.</typeparam>
        /// <returns>An <see cref="IDisposable"/> to stop subscriptions.</returns>
        public IDisposable Subscribe<T>(string key, IObservable<T> observable, Func<T, Task> setter, T defaultValue)
        {
            lock (_gate)
            {
                if (IsDisposed)
                {
                    throw new ObjectDisposedException(GetType().Name);
                }

                return HookUpObservable(key, observable, setter, defaultValue);
            }
        }

        /// <summary>
        /// Subscribes a state path.
        /// </summary>
        /// <param name="path">The child state path</param>
        /// <returns>A <see cref="StateSubscription"/> for the combined path.</returns>
        public StateSubscription Subscribe(SettingPath path)
        {
            // A child shares this broadcaster and state key, but it is a separate instance;
            // disposing this one does not dispose the child.
            return new StateSubscription(_stateBroadcaster, Path.Combine(path), _stateKey);
        }

        private IDisposable HookUpObservable<T>(
            string key,
            IObservable<T> observable,
            Func<T, Task> setter,
            T defaultValue)
        {
            // Holds the latest loaded or observed values for this registration. Saves write from
            // this copy, not from the setter's target.
            IPersistentStateDictionary? loadedState = null;
            
            // The async setter is awaited synchronously, so the default is in place before this
            // method returns.
            AsyncHelper.RunSync(() => setter(defaultValue));

            var disposable = new CompositeDisposable
            {
                _load
                    .Subscribe(state =>
                    {
                        loadedState = state;
                        if (state is not null)
                        {
                            // A key that is missing from the loaded state falls back to the
                            // default rather than keeping the previous value.
                            AsyncHelper.RunSync(() => setter(state.TryGetValue(key, out T persistedValue) 
                                                                 ? persistedValue 
                                                                 : defaultValue));
                        }
                        else
                        {
                            AsyncHelper.RunSync(() => setter(defaultValue));
                        }
                    }),
                _store
                    .Subscribe(s =>
                    {
                        // If nothing was loaded or observed for the key, the default is saved.
                        if (loadedState is not null && loadedState.TryGetValue(key, out T sv))
                        {
                            s[key] = sv;
                        }
                        else
                        {
                            s[key] = defaultValue;
                        }
                    }),
                observable
                    .Subscribe(sv =>
                    {
                        // A value emitted before any load starts a new dictionary of its own. A
                        // later load replaces it and drops the emitted value.
                        loadedState ??= new PersistentStateDictionary();
                        // Only the cached copy is updated here; the setter is not called again for
                        // values the observable produces.
                        loadedState[key] = sv;
                    })
            };

            return RegisterDisposable(disposable);
        }

        private IDisposable HookUpObservable<T>(string key, IObservable<T> observable, Action<T> setter, T defaultValue)
        {
            // Same flow as the async overload, with a synchronous setter.
            IPersistentStateDictionary? loadedState = null;
            setter(defaultValue);

            var disposable = new CompositeDisposable
            {
                _load
                    .Subscribe(state =>
                    {
                        loadedState = state;
                        if (state is not null)
                        {
                            setter(state.TryGetValue(key, out T persistedValue) ? persistedValue : defaultValue);
                        }
                        else
                        {
                            setter(defaultValue);
                        }
                    }),
                _store
                    .Subscribe(s =>
                    {
                        // Saves write the last loaded or observed value, falling back to the
                        // default when the key has never been seen.
                        if (loadedState is not null && loadedState.TryGetValue(key, out T sv))
                        {
                            s[key] = sv;
                        }
                        else
                        {
                            s[key] = defaultValue;
                        }
                    }),
                observable
                    .Subscribe(sv =>
                    {
                        loadedState ??= new PersistentStateDictionary();
                        loadedState[key] = sv;
                    })
            };

            return RegisterDisposable(disposable);
        }

        private IDisposable HookUpReadOnly<T>(string key, Action<T> handler, T defaultValue)
        {
            // Load-only: nothing is saved, and the handler is not called until the first load. No
            // default is applied up front.
            var disposable = new CompositeDisposable
            {
                _load
                    .Subscribe(state =>
                    {
                        if (state is not null)
                        {
                            handler(state.TryGetValue(key, out T sv) ? sv : defaultValue);
                        }
                        else
                        {
                            handler(defaultValue);
                        }
                    })
            };

            return RegisterDisposable(disposable);
        }

        /// <summary>
        /// Callers other than the getter-based Subscribe already hold the gate when they call this.
        /// </summary>
        private IDisposable RegisterDisposable(CompositeDisposable disposable)
        {
            _disposables.Add(disposable);

            // Automatically remove them from the list when being disposed.
            // Otherwise, the list would grow infinitely over time.
            // The latter isn't insofar relevant because the state in total is design-time data 
            // and would only make sense with a short living service container.
            disposable.Add(Disposable.Create(() =>
            {
                lock (_gate)
                {
                    _disposables.Remove(disposable);
                }
            }));

            return disposable;
        }
    }
}
