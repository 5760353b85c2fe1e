/*
 * Routes rail notifications through five events, each raised by its own method with the caller's
 * sender: errors, readiness, position requests, position set and min/max changes.
 */
using System;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class RailControlRouter : SingletonRefObject, IRailControlChange
    {
        public event Void_Object RailError;
        public event Void_Object PositionRequested;
        public event Void_Object PositionSet;
        public event Void_Object RailReady;
        public event Void_Object MinMaxChange;

        public void RailErrored(object sender) => RailError?.Invoke(sender);
        public void RailIsReady(object sender) => RailReady?.Invoke(sender);
        /// <summary>
        /// RequestPosition and SetPosition only raise events; they move nothing and carry no
        /// position value beyond the sender object.
        /// </summary>
        public void RequestPosition(object sender) => PositionRequested?.Invoke(sender);
        public void SetPosition(object sender) => PositionSet?.Invoke(sender);
        public void MinMaxChanged(object sender) => MinMaxChange?.Invoke(sender);
        public string UniqueKey { get; } = Guid.NewGuid().ToString();
    }
}
