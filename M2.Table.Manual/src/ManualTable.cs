/*
 * Motor controller for a table without hardware. It exposes sub-controls created once per instance
 * and reports itself as non-hardware. Connect and disconnect succeed without doing anything, and
 * it lists a single device entry named after this assembly's file. Callback registration is
 * accepted but not stored, and EventRefresh passes this controller to the given callback when that
 * callback handles motor controller changes.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using M2.Interfaces.TableControl;
using M2.Shared;
using Fenreria.Shared.Routers;
using Fenreria.TreePattern.Interfaces;

namespace M2.Table.Manual
{
    public class ManualTable : IMotorController
    {
        public IBeamStreamSettings BeamStreamSettings { get; } = new SettingsManual();

        public IAttenuationControl AttenuationControl { get; } = new AttenuationControlManual();
        public IRailControl RailControl { get; } = new RailControlManual();
        public IShutterControl ShutterControl { get; } = new ShutterControlManual();
        public IPrecisionControl PrecisionControl { get; } = new PrecisionControlManual();
        
        public bool IsHardware => false;

        public bool Connect(ITInfo tInfo) => true;
        public bool Disconnect() => true;

        public IList<ITInfo> Enumerate()
        {
            // Only the file name is kept, so a location such as C:\app\Plugin.dll gives
            // Plugin.dll.
            string assemblyName = Path.GetFileName(Assembly.GetExecutingAssembly().Location);
            IList<ITInfo> retList = new List<ITInfo>
            {
                new TInfo("Manual", assemblyName, "0")
            };
            return retList;
        }

        /// <summary>
        /// Returns true but keeps no reference, so this class pushes no later changes; EventRefresh
        /// is its only notification path.
        /// </summary>
        public bool AddCallback(IServerChange callback) => true;
        public bool RemoveCallback(IServerChange callback) => true;

        public void EventRefresh(IServerChange callback) => callback.TryAs<IMotorControllerChange>(cb => cb.MotorControllerChanged(this));
    }
}
