/*
 * Callback for changes to whether the fitted divergence setting is enabled; it is not [OneWay], so
 * remoted callers wait for it.
 */
using System.Runtime.Remoting.Messaging;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.ResultEngine
{
    public interface IFittedDivergenceChange : IServerChange, IUniqueKey
    {
        void SettingEnabledChange(object sender);
    }
}
