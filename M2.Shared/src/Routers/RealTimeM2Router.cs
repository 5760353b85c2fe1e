/*
 * AvailableChange raises EnabledChanged and IsEnabledChange raises ActiveChanged, so the pairing
 * follows the code, not the names; each passes its sender through.
 */
using System;
using M2.Interfaces.ResultEngine;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class RealTimeM2Router : IRealTimeM2Change
    {
        public event Void_Object EnabledChanged;
        public event Void_Object ActiveChanged;

        public void AvailableChange(object sender) => EnabledChanged?.Invoke(sender);
        public void IsEnabledChange(object sender) => ActiveChanged?.Invoke(sender);
        public string UniqueKey { get; } = Guid.NewGuid().ToString();
    }
}
