/*
 * Wraps a table control so a chosen table descriptor can be connected, and tells registered
 * motor-controller listeners before and after each switch. Each connect installs a new router on
 * the table control. When that router reports a disconnect, listeners are told and the object
 * reconnects to TInfo.Manual. The current descriptor is also saved to and restored from the
 * persistent-state dictionary, and restoring goes through Connect.
 */
using EvsaLix.Configuration;
using M2.Interfaces;
using M2.Interfaces.TableControl;
using M2.Shared;
using M2.Shared.Routers;
using Fenreria.Interfaces.Events;
using Fenreria.Shared;
using Fenreria.TreePattern.Interfaces;

namespace M2.TableControl
{
    public class TableSelectConnect : ITableSelectConnect, ISupportServerChange, IPersistent
    {
        private readonly ITableControl _tableControl;
        private readonly ServerChangeCollection<IMotorControllerChange> _callbacks = new();
        private ITInfo _tInfo;
        private MotorControllerChangeRouter _router;

        public TableSelectConnect(ITableControl tableControl)
        {
            _tableControl = tableControl;
        }

        public void Connect(ITInfo tInfo)
        {
            // Listeners are called before anything changes, so during MotorControllerChanging they
            // still see the old table.
            _callbacks.CallAll(cb => cb.MotorControllerChanging(this));
            _tableControl.Connect(_tInfo = tInfo);

            // The previous router's handler and callback are removed first, so its events no
            // longer reach this object.
            if (_router != null)
            {
                _router.MCDisconnected -= MotorControllerDisconnected;
                _tableControl.RemoveCallback(_router);
            }
            var router = _router = new MotorControllerChangeRouter();
            router.MCDisconnected += MotorControllerDisconnected;
            // A fresh router replaces the previous one on every connect, including the fallback
            // to manual after a disconnect.
            _tableControl.AddCallback(router);
            _callbacks.CallAll(cb => cb.MotorControllerChanged(this));
        }

        private void MotorControllerDisconnected(object sender)
        {
            _callbacks.CallAll(cb => cb.MotorControllerDisconnected(this));
            // This reconnect goes through Connect, which removes the router that raised this event
            // and installs a new one.
            this.Connect(TInfo.Manual);
        }

        public ITInfo CurrentTable => _tInfo;
        /// <summary>
        /// Returns false when no table control was supplied.
        /// </summary>
        public bool HardwareDetected => _tableControl?.IsHardware ?? false;

        /// <summary>
        /// The as cast turns any callback that is not an IMotorControllerChange into null before it
        /// reaches the collection.
        /// </summary>
        public bool AddCallback(IServerChange callback) =>
            _callbacks.AddCallback(callback as IMotorControllerChange);

        public bool RemoveCallback(IServerChange callback) =>
            _callbacks.RemoveCallback(callback as IMotorControllerChange);

        /// <summary>
        /// Every registered listener receives MotorControllerChanged, not only the callback that
        /// was passed in.
        /// </summary>
        public void EventRefresh(IServerChange callback)
        {
            _callbacks.CallAll(cb => cb.MotorControllerChanged(this));
        }

        #region IPersistent

        public IPersistentStateDictionary GetState()
        {
            IPersistentStateDictionary nodes = new PersistentStateDictionary();
            // Before the first connect nothing is stored, so restoring that state leaves the table
            // as it is.
            if (_tInfo != null)
                nodes[TableSelectConnectKeys.TInfo] = _tInfo;
            return nodes;
        }

        public void SetState(IPersistentStateDictionary nodes)
        {
            // Restoring runs a full Connect, with notifications. A stored value that is not an
            // ITInfo is passed on as null.
            if (nodes.ContainsKey(TableSelectConnectKeys.TInfo))
                Connect(nodes[TableSelectConnectKeys.TInfo] as ITInfo);
        }

        #endregion IPersistent
    }
}
