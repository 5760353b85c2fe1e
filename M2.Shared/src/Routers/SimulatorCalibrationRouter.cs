/*
 * Relays simulator calibration changes: each of the five methods raises the event with the same
 * stem (FxChange raises FxChanged, and so on) with the caller's sender, and does nothing when no
 * handler is attached. Handlers get only the sender, so they read the new value from it.
 */
using System;
using M2.Interfaces.DataSource;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class SimulatorCalibrationRouter : SingletonRefObject, ISimulatorCalibrationChange, IServerChange, IUniqueKey
    {
        #region events

        public event Void_Object IsProModeChanged;
        public event Void_Object FxChanged;
        public event Void_Object FyChanged;
        public event Void_Object ODxChanged;
        public event Void_Object ODyChanged;

        #endregion events


        #region methods

        public void IsProModeChange(object sender)
        {
            IsProModeChanged?.Invoke(sender);
        }

        public void FxChange(object sender)
        {
            FxChanged?.Invoke(sender);
        }

        public void FyChange(object sender)
        {
            FyChanged?.Invoke(sender);
        }

        public void ODxChange(object sender)
        {
            ODxChanged?.Invoke(sender);
        }

        public void ODyChange(object sender)
        {
            ODyChanged?.Invoke(sender);
        }

        #endregion methods


        #region properties

        /// <summary>
        /// Generated once per instance from a new GUID and never changed afterwards, so each router
        /// gets its own key.
        /// </summary>
        public string UniqueKey { get; } = Guid.NewGuid().ToString();

        #endregion properties
    }
}
