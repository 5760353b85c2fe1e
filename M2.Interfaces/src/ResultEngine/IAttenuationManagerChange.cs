/*
 * One-way callback sent when attenuation completes; the sender does not wait for handlers.
 */
using System.Runtime.Remoting.Messaging;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.ResultEngine
{
    public interface IAttenuationManagerChange : IServerChange, IUniqueKey
    {
        [OneWay]
        void AttenuationComplete(object sender);
    }
}
