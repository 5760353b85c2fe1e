/*
 * Exposes a connector's current status along with Connect and Disconnect calls, and supports
 * change notifications.
 */
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.DataSource
{
    public interface IBSQConnector : ISupportServerChange
    {
        BSQConnectorStatus Status { get; }
        void Connect();
        void Disconnect();
    }
}
