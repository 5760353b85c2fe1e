/*
 * Relays Z-location buffer events with standard EventHandler signatures. AddLocation and
 * ServeLocation wrap the given ZLocation in a new ZLocationEventArgs, and ResetLocations raises
 * ZLocationsReset with EventArgs.Empty. This router, not the caller, is always the event sender,
 * so the sender argument of ResetLocations goes unused.
 */
using System;
using Fenreria.TreePattern.Interfaces;
using M2.Interfaces.ResultEngine;

namespace M2.Shared.Routers
{
    public class M2FrameBufferRouter : IM2FrameBufferChange
    {
        public M2FrameBufferRouter()
        {
            UniqueKey = Guid.NewGuid().ToString();
        }

        public event EventHandler<ZLocationEventArgs> ZLocationAdded;
        public event EventHandler<ZLocationEventArgs> ZLocationServed;
        public event EventHandler ZLocationsReset;

        public void AddLocation(ZLocation zLocation) => ZLocationAdded?.Invoke(this, new ZLocationEventArgs(zLocation));
        public void ServeLocation(ZLocation zLocation) => ZLocationServed?.Invoke(this, new ZLocationEventArgs(zLocation));
        public void ResetLocations(object sender) => ZLocationsReset?.Invoke(this, EventArgs.Empty);

        public string UniqueKey { get; }
    }
}
