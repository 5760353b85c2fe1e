/*
 * Event data holding one ZLocation, set only by the constructor.
 */
using System;
using M2.Interfaces.ResultEngine;

namespace M2.Shared.Routers
{
	[Serializable]
	public class ZLocationEventArgs : EventArgs
	{
		public ZLocationEventArgs(ZLocation zLocation)
		{
			Location = zLocation;
		}

		public ZLocation Location { get; private set; }
	}
}
