using System;

namespace Fenreria.TreePattern
{
    /// <summary>
    /// Base of the routers: passed by reference across domains, with a lease that never ends, so
    /// a registered listener stays reachable for the life of the process.
    /// </summary>
    public class SingletonRefObject : MarshalByRefObject
    {
        public override object InitializeLifetimeService() => null;
    }
}
