/*
 * Callback for calibration changes, sent one-way so that a remote caller does not wait for the
 * handler.
 */
using System.Runtime.Remoting.Messaging;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.DataSource
{
    public interface ICalibrationVerifierRouter : IServerChange, IUniqueKey
    {
        [OneWay]
        void CalibrationChanged(object sender);
    }
}
