/*
 * Adds a one-way Errored callback to the Z generator's location change notification.
 */
using System.Runtime.Remoting.Messaging;

namespace M2.Interfaces
{
    public interface IMethodZGeneratorChange : IZGeneratorChange
    {
        [OneWay]
        void Errored(object sender);
    }
}
