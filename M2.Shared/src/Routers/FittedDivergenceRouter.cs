/*
 * SettingEnabledChange raises EnableSettingChanged with its sender; unlike many routers here, this
 * class derives from no base class and only implements IFittedDivergenceChange.
 */
using System;
using Fenreria.Interfaces.Events;
using M2.Interfaces.ResultEngine;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class FittedDivergenceRouter : IFittedDivergenceChange
    {
        public event Void_Object EnableSettingChanged;

        public void SettingEnabledChange(object sender) => EnableSettingChanged?.Invoke(sender);
        public string UniqueKey { get; } = Guid.NewGuid().ToString();
    }

}
