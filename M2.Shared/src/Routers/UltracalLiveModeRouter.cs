/*
 * Relays live Ultracal state: UltracalAllowedChange raises LiveUltracalAvailable and
 * LiveUltracalInProcessChange raises LiveUltracalInProgress, each passing the caller's sender and
 * doing nothing when no handler is attached.
 */
using System;
using M2.Interfaces.ResultEngine;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class UltracalLiveModeRouter : SingletonRefObject, IUltracalLiveModeChange, IServerChange, IUniqueKey
    {
        #region constructors

        public UltracalLiveModeRouter()
        {
            // Assigned here because the property is get-only; the GUID is made once per instance.
            UniqueKey = Guid.NewGuid().ToString();
        }

        #endregion constructors


        public string UniqueKey { get; }

        #region methods

        public void UltracalAllowedChange(object sender)
        {
            LiveUltracalAvailable?.Invoke(sender);
        }

        public void LiveUltracalInProcessChange(object sender)
        {
            LiveUltracalInProgress?.Invoke(sender);
        }

        #endregion methods

        #region events

        public event Void_Object LiveUltracalAvailable;
        public event Void_Object LiveUltracalInProgress;

        #endregion events
    }
}
