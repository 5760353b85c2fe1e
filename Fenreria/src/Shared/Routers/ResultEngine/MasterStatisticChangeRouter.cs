using System;
using Fenreria.Interfaces.ResultEngine;
using Fenreria.TreePattern;

namespace Fenreria.Shared.Routers.ResultEngine
{
    /// <summary>
    /// Relay for master statistic changes; each instance has its own key.
    /// </summary>
    public class MasterStatisticChangeRouter : SingletonRefObject, IMasterStatisticChange
    {
        public string UniqueKey { get; } = Guid.NewGuid().ToString();
    }
}
