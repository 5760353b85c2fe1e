/*
 * Lets handlers take over opening and closing a shutter: Open and Close each build a fresh
 * ShutterStatusEventArgs, raise Opening or Closing synchronously, and return the Status the
 * handlers left in it.
 */
using System;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
	[Serializable]
	public class ShutterOverrideRouter : MarshalByRefObject, IShutterOverride
	{
		public ShutterStatus Open(IShutterControl shutterControl, TaskCanceler taskCanceler)
		{
			ShutterStatusEventArgs settings = new ShutterStatusEventArgs(taskCanceler);

			Opening?.Invoke(shutterControl, settings);

			// With no handler attached this returns Uninitialized; with several, the last one to
			// set Status wins.
			return settings.Status;
		}

		public ShutterStatus Close(IShutterControl shutterControl, TaskCanceler taskCanceler)
		{
			ShutterStatusEventArgs settings = new ShutterStatusEventArgs(taskCanceler);

			Closing?.Invoke(shutterControl, settings);

			return settings.Status;
		}

		public event EventHandler<ShutterStatusEventArgs> Closing;

		public event EventHandler<ShutterStatusEventArgs> Opening;
	}
}
