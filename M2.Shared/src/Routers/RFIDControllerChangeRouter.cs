/*
 * RFIDControllerChanging raises RFIDChanging and RFIDControllerChanged raises RFIDChanged, each
 * with the caller's sender and each a no-op without handlers.
 */
using System;
using M2.Interfaces.RFIDControl;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class RFIDControllerChangeRouter : SingletonRefObject, IRFIDControllerChange
    {
        /// <summary>
        /// Set once per instance and returned by UniqueKey.
        /// </summary>
        private string _uniqueKey = Guid.NewGuid().ToString();

        public event Void_Object RFIDChanging;
        public event Void_Object RFIDChanged;

        public void RFIDControllerChanging(object sender) => RFIDChanging?.Invoke(sender);
        public void RFIDControllerChanged(object sender) => RFIDChanged?.Invoke(sender);
        public string UniqueKey { get { return _uniqueKey; } }
    }
}
