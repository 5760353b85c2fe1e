/*
 * One-way callback sent when an automatic point generator's Status changes.
 */
using System.Runtime.Remoting.Messaging;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.ResultEngine
{
    public interface IAutomaticPointGeneratorChange : IServerChange, IUniqueKey
    {
        [OneWay]
        void StatusChange(object sender);
    }
}
