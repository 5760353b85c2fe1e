/*
 * Callback for connector status changes; [OneWay] means a remoted caller does not wait for the
 * handler to finish.
 */
using System.Runtime.Remoting.Messaging;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.DataSource
{
    public interface IBSQConnectionChange : IServerChange, IUniqueKey
    {
        [OneWay]
        void StatusChanged(object sender);
    }
}
