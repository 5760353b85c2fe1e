/*
 * StatusChanged hands its sender to every StatusChange handler and does nothing when none are
 * attached; UniqueKey is a per-instance GUID string.
 */
using System;
using M2.Interfaces.DataSource;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class BSQConnectionRouter : SingletonRefObject, IBSQConnectionChange
    {
        public event Void_Object StatusChange;

        public void StatusChanged(object sender) => StatusChange?.Invoke(sender);
        public string UniqueKey { get; } = Guid.NewGuid().ToString();
    }
}
