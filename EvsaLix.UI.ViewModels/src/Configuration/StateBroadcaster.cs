/*
 * Passes configuration state between a persistence layer and the subscribers that own parts of it.
 * LoadState records a dictionary under its requesting key and under "All", then pushes it to
 * LoadStateForKey subscribers. StoreState pushes a dictionary to StoreStateForKey subscribers
 * during a synchronous broadcast. Both run inside a ref-counted context that raises LoadingChange
 * or StoringChange with true when the first context opens and false when the last one closes.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;

using EvsaLix.Configuration;
using EvsaLix.Extensions;

namespace EvsaLix.UI.Configuration;

public sealed class StateBroadcaster : IStateBroadcaster, IDisposable
{
    private readonly object _contextGate = new();
    private readonly Subject<bool> _isLoadingSubject;
    private readonly Subject<bool> _isStoringSubject;
    private readonly Subject<StateStoreNotification> _loadConfigurationSubject;
    private readonly Subject<StateLoadRequest> _requestLoadSubject;
    private readonly object _stateGate = new();
    /// <summary>
    /// Holds the latest loaded dictionary per requesting key, and a load under another key is also
    /// recorded as "All".
    /// </summary>
    private readonly Dictionary<string, IPersistentStateDictionary> _states = new();
    private readonly Subject<StateStoreNotification> _storeConfigurationSubject;
    private RefCountDisposable? _loadingDisposable;
    private RefCountDisposable? _storingDisposable;

    public StateBroadcaster()
    {
        _loadConfigurationSubject = new Subject<StateStoreNotification>();
        // Synchronize makes load notifications reach each subscriber one at a time, even when
        // LoadState is called from several threads.
        Load = _loadConfigurationSubject.Synchronize();

        _storeConfigurationSubject = new Subject<StateStoreNotification>();
        // Publish().RefCount() shares one subscription to the subject among all subscribers and
        // drops it when the last one leaves.
        Store = _storeConfigurationSubject.Publish()
                                          .RefCount();

        _requestLoadSubject = new Subject<StateLoadRequest>();
        LoadRequest = _requestLoadSubject.Publish()
                                         .RefCount();

        _isLoadingSubject = new Subject<bool>();
        LoadingChange = _isLoadingSubject.Publish()
                                         .RefCount();

        _isStoringSubject = new Subject<bool>();
        StoringChange = _isStoringSubject.Publish()
                                         .RefCount();
    }

    private IObservable<StateStoreNotification> Load { get; }
    private IObservable<StateStoreNotification> Store { get; }

    public void Dispose()
    {
        _loadConfigurationSubject.Dispose();
        _storeConfigurationSubject.Dispose();
        _requestLoadSubject.Dispose();
        _isLoadingSubject.Dispose();
        _isStoringSubject.Dispose();
        _loadingDisposable?.Dispose();
        _storingDisposable?.Dispose();
    }

    public IObservable<StateLoadRequest> LoadRequest { get; }

    public IObservable<bool> StoringChange { get; }

    public bool IsStoring { get; private set; }

    public IObservable<bool> LoadingChange { get; }

    public bool IsLoading { get; private set; }

    /// <summary>
    /// Defer moves the lookup to subscription time. Each subscriber first gets the state stored for
    /// key, falling back to "All" and then to a new empty dictionary, and after that gets loads
    /// addressed to key or "All". For example, after LoadState(s, "Grid") a subscriber for "Tree"
    /// starts with s through "All".
    /// </summary>
    public IObservable<StateStoreNotification> LoadStateForKey(string key)
    {
        return Observable.Defer(() =>
        {
        lock (_stateGate)
        {
            IObservable<StateStoreNotification> source = Load.Where(n => n.RequestingKey == "All" || n.RequestingKey == key);

            IPersistentStateDictionary loadRef;

            if (!_states.ContainsKey(key))
            {
                if (_states.ContainsKey("All"))
                {
                    loadRef = _states["All"];
                }
                else
                {
                    IPersistentStateDictionary copyRef = new PersistentStateDictionary();

                    loadRef = copyRef;
                }
            }
            else
            {
                loadRef = _states[key];
            }

            source = source.StartWith(new StateStoreNotification(loadRef, key));

            return source;
        }
        });
    }

    /// <summary>
    /// Each call hands out one handle. The primary is disposed at once, so the closing action runs
    /// only after every handed-out handle is disposed: two nested contexts raise true once, and
    /// false once after both are disposed.
    /// </summary>
    public IDisposable NewLoadingContext()
    {
        lock (_contextGate)
        {
            if (_loadingDisposable == null)
            {
                _loadingDisposable = new RefCountDisposable(Disposable.Create(() =>
                                                                              {
                                                                                  lock (_contextGate)
                                                                                  {
                                                                                      // Clearing the field makes the next call after this
                                                                                      // context closes start a new one and raise true
                                                                                      // again.
                                                                                      _loadingDisposable = null;
                                                                                      IsLoading = false;
                                                                                      _isLoadingSubject.OnNext(false);
                                                                                  }
                                                                              }));
                IsLoading = true;
                _isLoadingSubject.OnNext(true);
            }

            var retVal = _loadingDisposable.GetDisposable();

            _loadingDisposable.Dispose();

            return retVal;
        }
    }

    /// <summary>
    /// Follows the same ref-counted scheme as NewLoadingContext, but for StoringChange.
    /// </summary>
    public IDisposable NewStoringContext()
    {
        lock (_contextGate)
        {
            if (_storingDisposable == null)
            {
                _storingDisposable = new RefCountDisposable(Disposable.Create(() =>
                                                                              {
                                                                                  lock (_contextGate)
                                                                                  {
                                                                                      IsStoring = false;
                                                                                      _isStoringSubject.OnNext(false);
                                                                                      _storingDisposable = null;
                                                                                  }
                                                                              }));
                IsStoring = true;
                _isStoringSubject.OnNext(true);
            }

            var retVal = _storingDisposable.GetDisposable();

            _storingDisposable.Dispose();

            return retVal;
        }
    }

    /// <summary>
    /// Only announces the request, and the returned object is the same one that LoadRequest
    /// subscribers receive.
    /// </summary>
    public StateLoadRequest RequestLoad(IPersistentStateDictionary state)
    {
        var request = new StateLoadRequest(state);

        _requestLoadSubject.OnNext(request);

        return request;
    }

    public IObservable<StateStoreNotification> StoreStateForKey(string key)
    {
        return Store.Where(n => n.RequestingKey == "All" || n.RequestingKey == key);
    }

    /// <summary>
    /// The dictionary is recorded before the broadcast, so subscribers that join later still start
    /// with it.
    /// </summary>
    public void LoadState(IPersistentStateDictionary state, string requestingKey = "All")
    {
        lock (_stateGate)
        {
            _states.SetOrAddValue(requestingKey, state);

            if (!"All".CaseInsensitiveEquals(requestingKey))
            {
                _states.SetOrAddValue("All", state);
            }
        }

        using (NewLoadingContext())
        {
            var notification = new StateStoreNotification(state, requestingKey);

            _loadConfigurationSubject.OnNext(notification);
        }
    }

    public IPersistentStateDictionary GetState(string requestingKey = "All")
    {
        // Throws KeyNotFoundException for a key that LoadState never recorded.
        return _states[requestingKey];
    }

    /// <summary>
    /// Subject delivery is synchronous, so subscribers handle the notification, and can write into
    /// state, before the storing context closes and this method returns.
    /// </summary>
    public void StoreState(IPersistentStateDictionary state, string requestingKey = "All")
    {
        using (NewStoringContext())
        {
            var notification = new StateStoreNotification(state, requestingKey);

            _storeConfigurationSubject.OnNext(notification);
        }
    }
}
