/*
 * Callback with one change method for each ISimulatorCalibration property; none is marked
 * [OneWay], so remoted callers wait for every handler to return.
 */
using System.Runtime.Remoting.Messaging;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.DataSource
{
    public interface ISimulatorCalibrationChange : IServerChange, IUniqueKey
    {
        void IsProModeChange(object sender);
        void FxChange(object sender);
        void FyChange(object sender);
        void ODxChange(object sender);
        void ODyChange(object sender);
    }
}
