/*
 * Relays the simulator's auto-run settings: each method raises its matching event with the sender
 * it is given. RouterExtensions turns those events into bool observables by reading AutoRun,
 * AutoUltracal or AutoZLocation from that sender, so the sender has to be an
 * ISimulatorAutoRunConfigurer or the cast there fails.
 */
using System;
using M2.Interfaces.ResultEngine;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class SimulatorAutoRunRouter : SingletonRefObject, ISimulatorAutoRunChange, IServerChange, IUniqueKey
    {
        #region events

        public event Void_Object AutoZLocationChange;
        public event Void_Object AutoUltracalChange;
        public event Void_Object AutoRunChange;

        #endregion events


        #region methods

        public void AutoZLocationChanged(object sender)
        {
            AutoZLocationChange?.Invoke(sender);
        }

        public void AutoUltracalChanged(object sender)
        {
            AutoUltracalChange?.Invoke(sender);
        }

        public void AutoRunChanged(object sender)
        {
            AutoRunChange?.Invoke(sender);
        }

        #endregion methods


        #region properties

        public string UniqueKey { get; } = Guid.NewGuid().ToString();

        #endregion properties
    }
}
