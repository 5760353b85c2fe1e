/*
 * Relays shutter status changes: calling StatusChanged raises the StatusChange event with the
 * given sender, and does nothing when no handler is attached.
 */
using System;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;


namespace M2.Shared.Routers
{
    public class ShutterControlRouter : SingletonRefObject, IShutterControlChange, IServerChange, IUniqueKey
    {

        public event Void_Object StatusChange;

        public void StatusChanged ( object sender )
        {
            StatusChange?.Invoke ( sender );
        }

        #region properties

        public string UniqueKey { get; } = Guid.NewGuid().ToString();

        #endregion properties
    }
}
