/*
 * Carries a shutter operation's result back from event handlers: Status starts at Uninitialized
 * until a handler sets it, while Canceler passes the caller's TaskCanceler through unchanged.
 */
using System;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces;

namespace M2.Shared.Routers
{
	[Serializable]
	public class ShutterStatusEventArgs : MarshalByRefObject
	{
		#region constructors

		public ShutterStatusEventArgs(TaskCanceler canceler)
		{
			Status = ShutterStatus.Uninitialized;
			Canceler = canceler;
		}

		#endregion constructors

		#region properties

		public ShutterStatus Status { get; set; }

		public TaskCanceler Canceler { get; }

		#endregion properties
	}
}
