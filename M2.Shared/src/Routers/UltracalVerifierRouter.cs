/*
 * Relays Ultracal verifier notifications: StatusChange raises StatusChanged and
 * UltracalCheckEnable raises UltracalCheckEnableChanged, each forwarding the caller's sender
 * synchronously to every attached handler.
 */
using System;
using M2.Interfaces.ResultEngine;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class UltracalVerifierRouter : SingletonRefObject, IUltracalVerifierChange, IServerChange, IUniqueKey
    {
        #region constructors

        public UltracalVerifierRouter()
        {
            UniqueKey = Guid.NewGuid().ToString();
        }

        #endregion constructors


        #region properties

        public string UniqueKey { get; }

        #endregion properties

        #region methods

        /// <inheritdoc />
        public void StatusChange(object sender)
        {
            // With no subscriber this does nothing, and a handler that throws stops later handlers
            // and passes the exception to the caller.
            StatusChanged?.Invoke(sender);
        }

        /// <inheritdoc />
        public void UltracalCheckEnable(object sender)
        {
            UltracalCheckEnableChanged?.Invoke(sender);
        }

        #endregion methods

        #region events

        public event Void_Object StatusChanged;
        public event Void_Object UltracalCheckEnableChanged;

        #endregion events
    }
}
