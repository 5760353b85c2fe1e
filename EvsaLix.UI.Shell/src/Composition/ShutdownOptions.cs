/*
 * Collects shutdown handler types, limited at compile time to classes implementing
 * IShutdownHandler, kept in insertion order with duplicates; the loading runner later registers
 * each one with the UI builder.
 */
using EvsaLix.UI;
using EvsaLix.UI.ViewModels.Backstage;
using EvsaLix.UI.ViewModels.Docking;
using EvsaLix.UI.ViewModels.Ribbon;
using System;
using System.Collections.Generic;

#nullable enable

namespace EvsaLix.UI.Shell.Composition
{
    public class ShutdownOptions
    {
        private readonly List<Type> _handlerTypes;

        public ShutdownOptions()
        {
            _handlerTypes = new List<Type>();
        }

        public IReadOnlyList<Type> HandlerTypes => _handlerTypes;

        public void AddShutdownHandler<T>() where T : class, IShutdownHandler => _handlerTypes.Add(typeof(T));
    }
}
