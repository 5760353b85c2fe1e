/*
 * Beam stream settings made of plain writable values that start at zero. Change notification is
 * disabled: callbacks are refused by returning false, and refresh and callback copying do nothing.
 */
using System;
using M2.Interfaces.TableControl;
using Fenreria.TreePattern.Interfaces;

namespace M2.Table.Manual
{
    /// <summary>
    /// Internal, so only code in this assembly, here ManualTable, can construct it.
    /// </summary>
    class SettingsManual : IBeamStreamSettings
    {
        public int Version { get; set; }
        public int SerialNumber { get; set; }
        public double MMStep { get; set; }
        public double ZFix { get; set; }
        public double ZLens { get; set; }
        public double ZCam { get; set; }
        public int CameraModel { get; set; }
        public int CameraSerialNumber { get; set; }

        /// <summary>
        /// Unlike ManualTable, which returns true, registration here reports that it failed.
        /// </summary>
        public bool AddCallback(IServerChange callback) => false;
        public bool RemoveCallback(IServerChange callback) => false;

        /// <summary>
        /// There is nothing to send, because changes to these properties are never announced.
        /// </summary>
        public void EventRefresh(IServerChange callback)
        {}

        public void CopyCallbacks(ISupportServerChange supportServerChange)
        {}
    }
}
