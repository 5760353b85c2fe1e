/*
 * Relays RFID controller transitions: RFIDControllerChanging and RFIDControllerChanged each pass
 * their sender to the matching event, with no check that both are called or in order.
 */
using System;
using M2.Interfaces.RFIDControl;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
	public class RFIDControllerChangeRouter : SingletonRefObject, IRFIDControllerChange,IServerChange,IUniqueKey
	{
		public event Void_Object RFIDChanging;
		public event Void_Object RFIDChanged;

		public void RFIDControllerChanging(object sender) { RFIDChanging?.Invoke(sender); }
		public void RFIDControllerChanged(object sender) { RFIDChanged?.Invoke(sender); }

		/// <summary>
		/// Set once at construction and exposed read-only through UniqueKey.
		/// </summary>
		private string _uniqueKey = Guid.NewGuid().ToString();

		public string UniqueKey { get => _uniqueKey; }
	}
}
