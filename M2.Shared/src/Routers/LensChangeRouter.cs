/*
 * LensChanged forwards its sender to the LChanged subscribers and does nothing when none are
 * registered; UniqueKey is a per-instance GUID string.
 */
using System;
using M2.Interfaces.RFIDControl;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class LensChangeRouter : SingletonRefObject, ILensChange
    {
        public event Void_Object LChanged;

        public void LensChanged(object sender) => LChanged?.Invoke(sender);
        public string UniqueKey { get; } = Guid.NewGuid().ToString();
    }
}
