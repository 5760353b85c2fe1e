using System;
using System.Collections.Generic;
using System.Diagnostics;
using Fenreria.TreePattern.Interfaces;

namespace Fenreria.Shared
{
    /// <summary>
    /// The listeners of one server object. A listener is held once, told apart by its UniqueKey
    /// when it has one; null is refused. CallAll calls each listener in turn, and one that throws
    /// is traced and does not keep the others from being called.
    /// </summary>
    public class ServerChangeCollection<T> where T : class, IServerChange
    {
        private readonly List<T> _callbacks = new List<T>();

        public bool AddCallback(T callback)
        {
            if (callback == null)
                return false;
            lock (_callbacks)
            {
                if (IndexOf(callback) >= 0)
                    return false;
                _callbacks.Add(callback);
                return true;
            }
        }

        public bool RemoveCallback(T callback)
        {
            if (callback == null)
                return false;
            lock (_callbacks)
            {
                var i = IndexOf(callback);
                if (i < 0)
                    return false;
                _callbacks.RemoveAt(i);
                return true;
            }
        }

        public T[] GetCallbacks()
        {
            lock (_callbacks)
                return _callbacks.ToArray();
        }

        public void Clear()
        {
            lock (_callbacks)
                _callbacks.Clear();
        }

        public void CallAll(Action<T> action)
        {
            foreach (var callback in GetCallbacks())
            {
                try
                {
                    action(callback);
                }
                catch (Exception ex)
                {
                    Trace.TraceError("{0}: a listener failed: {1}", typeof(T).Name, ex);
                }
            }
        }

        private int IndexOf(T callback)
        {
            var key = (callback as IUniqueKey)?.UniqueKey;
            return _callbacks.FindIndex(c => ReferenceEquals(c, callback) || (key != null && (c as IUniqueKey)?.UniqueKey == key));
        }
    }
}
