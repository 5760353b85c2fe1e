/*
 * AttenuationComplete raises AttenuationCompleted with the given sender, and the null-conditional
 * invoke makes the call harmless when nobody has subscribed.
 */
using System;
using M2.Interfaces.ResultEngine;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class AttenuationManagerRouter : SingletonRefObject, IAttenuationManagerChange
    {
        public event Void_Object AttenuationCompleted;

        public void AttenuationComplete(object sender) => AttenuationCompleted?.Invoke(sender);
        public string UniqueKey { get; } = Guid.NewGuid().ToString();
    }
}
