/*
 * ZLChanged raises ZLensChanged with the caller's sender, so one notifier reaches any number of
 * subscribers; UniqueKey is a GUID string created once per instance.
 */
using System;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class BeamStreamSettingsChangeRouter : SingletonRefObject, IBeamStreamSettingsChange
    {
        public event Void_Object ZLensChanged;

        public void ZLChanged(object sender) => ZLensChanged?.Invoke(sender);
        public string UniqueKey { get; } = Guid.NewGuid().ToString();
    }
}
