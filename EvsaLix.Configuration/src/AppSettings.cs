namespace EvsaLix.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reactive.Disposables;
    using System.Reactive.Subjects;
    using EvsaLix.Extensions;

    /// <summary>
    /// A basic dictionary of configuration settings.
    /// The user of this object can track which settings have been changed via the <see cref="IAppSettings.Changes"/> property.
    /// However, tracking changes of nested dictionaries is not supported.
    /// </summary>
    public abstract class AppSettings : DisposableBase, IAppSettings
    {
        /// <summary>
        /// Guards _container and _changes. Observers are always signalled after the lock is
        /// released, so their callbacks never run while other threads wait on it.
        /// </summary>
        private readonly object _gate = new object();
        private readonly Subject<SettingChange> _changedSubject;
        private readonly Subject<bool> _persistingSubject;
        /// <summary>
        /// Holds the paths and keys written by SetValue since the last Refresh. Persist and Remove
        /// leave this list unchanged.
        /// </summary>
        private readonly List<SettingChange> _changes = new List<SettingChange>();
        private Dictionary<string, object> _container = new Dictionary<string, object>();

#region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AppSettings" /> class.
        /// </summary>
        protected AppSettings()
        {
            _changedSubject = new Subject<SettingChange>()
                .DisposeWith(this);
            _persistingSubject = new Subject<bool>()
                .DisposeWith(this);

            SettingChanged = _changedSubject;
            Persisting = _persistingSubject;
        }
#endregion

        /// <inheritdoc />
        public IObservable<bool> Persisting { get; }

        /// <inheritdoc />
        public bool HasChanges
        {
            get
            {
                lock (_gate)
                    return _changes.Count > 0;
            }
        }

        /// <inheritdoc />
        public IReadOnlyList<SettingChange> Changes
        {
            get
            {
                lock (_gate)
                    return _changes.ToList();
            }
        }

        /// <inheritdoc />
        public IObservable<SettingChange> SettingChanged { get; }

        /// <inheritdoc />
        /// <remarks>
        /// This is the standard implementation. Inheritors can overwrite this and do
        /// custom handling.
        /// </remarks>
        public T GetValue<T>(SettingPath settingPath, string key)
        {
            lock (_gate)
            {
                // GetNodeOrEmpty returns an empty dictionary for a missing path, so a missing path
                // is reported as a missing key.
                IDictionary<string, object> node = _container.GetNodeOrEmpty(settingPath);
                if (node == null)
                {
                    throw new ArgumentException("No settings are available at the specified path.");
                }
                if (!node.TryGetValue(key, out object data))
                {
                    throw new ArgumentException("A setting with the specified key does not exist.");
                }
                // Enum targets accept either a name or a number. Names are parsed
                // case-insensitively; other values go through int, so a stored long 2 becomes the
                // member whose value is 2.
                Type until = typeof(T);
                if (until.IsEnum)
                {
                    if (data is string str)
                    {
                        return (T)Enum.Parse(until, str, ignoreCase: true);
                    }
                    return (T)Enum.ToObject(until, Convert.ToInt32(data, CultureInfo.InvariantCulture));
                }
                // Json.NET boxes integers as long, and unboxing a boxed long as int throws, so the
                // value is narrowed first. Values outside the int range throw OverflowException.
                // Any other type mismatch throws InvalidCastException at the cast.
                if ((typeof(T) == typeof(int)) && (data.GetType() == typeof(long)))
                {
                    data = Convert.ToInt32(data, CultureInfo.InvariantCulture);
                }
                data = (T)data;
                return (T)data;
            }
        }

        /// <inheritdoc />
        public bool HasSetting(SettingPath settingPath, string key)
        {
            lock (_gate)
            {
                IDictionary<string, object> node = _container.GetNodeOrEmpty(settingPath);
                return (node != null) && node.ContainsKey(key);
            }
        }

        /// <inheritdoc />
        /// <remarks>
        /// Supports write-to-file scenario
        /// </remarks>
        public void Persist()
        {
            // Persisting always emits true and then false, even when PersistContainer throws,
            // because false is sent in the finally block.
            try
            {
                _persistingSubject.OnNext(true);

                // The lock is held while writing so the container cannot change in the middle of
                // serialization.
                lock (_gate)
                {
                    this.PersistContainer(_container);
                }
            }
            finally
            {
                _persistingSubject.OnNext(false);
            }
        }

        /// <inheritdoc />
        /// <remarks>
        /// Supports read-from-file scenario
        /// </remarks>
        public void Refresh()
        {
            lock (_gate)
            {
                _container.Clear();
                _container = null;
                // A null result from the inheritor is treated as an empty container. Pending
                // changes are discarded because they describe the replaced container.
                _container = this.GetPersistedContainer() ?? new Dictionary<string, object>();

                _changes.Clear();
            }

            // Thell the observers that we have refreshed the entire container
            _changedSubject.OnNext(new SettingChange(SettingPath.Root, null));
        }

        /// <inheritdoc />
        public bool Remove(SettingPath settingPath, string key)
        {
            bool removed = false;
            lock (_gate)
            {
                IDictionary<string, object> node = _container.GetNodeOrEmpty(settingPath);
                if (node == null)
                {
                    return false;
                }

                if (node.ContainsKey(key))
                {
                    node.Remove(key);
                    removed = true;
                }
            }

            // Observers are notified whether or not the key existed. The removal is not recorded
            // in Changes.
            _changedSubject.OnNext(new SettingChange(settingPath, key));
            return removed;
        }

        /// <inheritdoc />
        /// <remarks>
        /// This is the standard implementation. Inheritors can overwrite this
        /// and do custom handling.
        /// </remarks>
        public void SetValue<T>(SettingPath settingPath, string key, T setting)
        {
            // An empty key is rejected with ArgumentNullException, the same as a null key, and the
            // key is checked before the path.
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentNullException(nameof(key));
            }
            if (settingPath == null)
            {
                throw new ArgumentNullException(nameof(settingPath));
            }
            SettingChange change = null;

            lock(_gate)
            {
                // Missing intermediate nodes are created. The result is null when a segment along
                // the path already holds a non-dictionary value.
                var node = _container.GetOrCreateNode(settingPath);
                if (node == null)
                {
                    throw new InvalidOperationException($"A node cannot be created at {settingPath.AbsolutePath} due to key at same path.");
                }

                // The value is written only when the key is missing, the stored value is not a T,
                // or it differs under the default comparer. For example, setting int 5 over a
                // stored long 5 counts as a change and stores an int.
                if (!node.TryGetValue(key, out object val) || !(val is T) || !EqualityComparer<T>.Default.Equals((T) val, setting))
                {

                    node.SetOrAddValue(key, setting);

                    change = new SettingChange(settingPath, key);

                    // List.Contains uses SettingChange's Equals, which decides whether repeated
                    // writes to one key collapse into a single entry.
                    if (!_changes.Contains(change))
                    {
                        _changes.Add(change);
                    }
                }
            }

            if (change != null)
                _changedSubject.OnNext(change);
        }

        /// <inheritdoc />
        /// <remarks>
        /// This is the standard implementation. Inheritors can overwrite this and do
        /// custom handling.
        /// </remarks>
        public bool TryGetValue<T>(SettingPath settingPath, string key, out T value)
        {
            lock(_gate)
            {
                IDictionary<string, object> node = _container.GetNodeOrEmpty(settingPath);
                if (node == null)
                {
                    value = default(T);
                    return false;
                }
                if (!node.TryGetValue(key, out object data))
                {
                    value = default(T);
                    return false;
                }
                Type t = typeof(T);
                // Unlike GetValue, a bad enum name, an overflow or an invalid cast gives false and
                // default instead of throwing.
                try
                {
                    if (t.IsEnum)
                    {
                        if (data is string str)
                        {
                            value = (T)Enum.Parse(t, str, ignoreCase: true);
                        }
                        else
                        {
                            value = (T)Enum.ToObject(t, Convert.ToInt32(data, CultureInfo.InvariantCulture));
                        }
                        return true;
                    }
                    if ((typeof(T) == typeof(int)) && (data.GetType() == typeof(long)))
                    {
                        data = Convert.ToInt32(data, CultureInfo.InvariantCulture);
                    }
                    value = (T)data;
                    return true;
                }
                catch
                {
                    value = default(T);
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the container for the settings.
        /// Inheritors that wish to implement persistence of the settings need to implement their own
        /// version of the <see cref="AppSettings"/> class and override these methods to set the inner files.
        /// </summary>
        /// <returns>Dictionary.</returns>
        protected abstract Dictionary<string, object> GetPersistedContainer();

        /// <summary>
        /// Persists the container.
        /// </summary>
        /// <param name="container">The container.</param>
        protected abstract void PersistContainer(Dictionary<string, object> container);
    }
}
