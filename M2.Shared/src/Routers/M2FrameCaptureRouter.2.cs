/*
 * Relays frame-capture status by forwarding the sender of StatusChange to StatusChanged handlers;
 * the method and event names are the reverse of the other status routers here.
 */
using System;
using M2.Interfaces.Run;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
	public class M2FrameCaptureRouter : SingletonRefObject, IM2FrameCaptureChange,IServerChange,IUniqueKey
	{
		public event Void_Object StatusChanged;
		public void StatusChange(object sender) { StatusChanged?.Invoke(sender); }
		 
		private string _uniqueKey = Guid.NewGuid().ToString();
		public string UniqueKey { get => _uniqueKey; }
	}
}
