/*
 * One-way callback sent when a Z generator's locations change; IMethodZGeneratorChange builds on
 * it.
 */
using System.Runtime.Remoting.Messaging;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces
{
    public interface IZGeneratorChange: IServerChange, IUniqueKey
    {
        [OneWay]
        void LocationsChanged(object sender);
    }
}
