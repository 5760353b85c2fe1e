/*
 * Relays z-location traffic for the frame buffer, wrapping each ZLocation in ZLocationEventArgs
 * and always sending the router itself as the event sender.
 */
using System;
using M2.Interfaces.ResultEngine;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
	public class M2FrameBufferRouter : IM2FrameBufferChange, IServerChange, IUniqueKey
	{
		/// <summary>
		/// Each instance gets its own GUID key, fixed after construction.
		/// </summary>
		public M2FrameBufferRouter() { UniqueKey = Guid.NewGuid().ToString(); }

		public string UniqueKey { get; }

		public event EventHandler<ZLocationEventArgs> ZLocationAdded;
		public event EventHandler<ZLocationEventArgs> ZLocationServed;
		public event EventHandler                     ZLocationsReset;

		public void AddLocation(ZLocation zLocation)
		{
			ZLocationAdded?.Invoke(this, new ZLocationEventArgs(zLocation));
		}


		public void ServeLocation(ZLocation zLocation)
		{
			ZLocationServed?.Invoke(this, new ZLocationEventArgs(zLocation));
		}

		/// <summary>
		/// The sender argument is ignored; subscribers receive this router and EventArgs.Empty.
		/// </summary>
		public void ResetLocations(object sender) { ZLocationsReset?.Invoke(this, EventArgs.Empty); }
	}
}
