using System.Collections.Generic;
using Fenreria.Shared;
using Fenreria.TreePattern.Interfaces;

namespace Fenreria.TreePattern
{
    /// <summary>
    /// Holds services by name. Subclasses override GetInterfaceX to create a service on its first
    /// request and put it in _interfaceDict; unknown names give null.
    /// </summary>
    public class CoreLogicTrunk : ICoreLogicTrunk
    {
        protected readonly Dictionary<string, object> _interfaceDict = new Dictionary<string, object>();
        private readonly ServerChangeCollection<IServerChange> _callbacks = new ServerChangeCollection<IServerChange>();

        public virtual object GetInterfaceX(string interfaceX)
        {
            lock (_interfaceDict)
                return _interfaceDict.TryGetValue(interfaceX, out var o) ? o : null;
        }

        public void AddInterfaceX(string interfaceX, object o)
        {
            lock (_interfaceDict)
                _interfaceDict[interfaceX] = o;
        }

        public bool AddCallback(IServerChange callback) => _callbacks.AddCallback(callback);

        public bool RemoveCallback(IServerChange callback) => _callbacks.RemoveCallback(callback);

        /// <summary>
        /// The trunk has no state of its own to report.
        /// </summary>
        public void EventRefresh(IServerChange callback)
        {
        }
    }
}
