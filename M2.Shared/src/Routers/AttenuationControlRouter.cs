/*
 * Forwards each StatusChanged call to the StatusChange subscribers with the sender unchanged; with
 * no subscribers the call does nothing.
 */
using System;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class AttenuationControlRouter : SingletonRefObject, IAttenuationControlChange
    {
        public event Void_Object StatusChange;

        public void StatusChanged(object sender) => StatusChange?.Invoke(sender);
        /// <summary>
        /// Fresh GUID string per instance.
        /// </summary>
        public string UniqueKey { get; } = Guid.NewGuid().ToString();
    }
}
