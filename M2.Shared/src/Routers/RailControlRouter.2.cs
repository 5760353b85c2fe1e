/*
 * Relays rail events (errors, readiness, position requests, position set and min/max limit
 * changes), each raised by its own method with the caller's sender.
 */
using System;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
	public class RailControlRouter : SingletonRefObject, IRailControlChange,IServerChange,IUniqueKey
	{
		public event Void_Object RailError;
		public event Void_Object PositionRequested;
		public event Void_Object PositionSet;
		public event Void_Object RailReady;
		public event Void_Object MinMaxChange;

		public void RailErrored(object sender) { RailError?.Invoke(sender); }
		
		public void RailIsReady(object sender) { RailReady?.Invoke(sender); }
		
		/// <summary>
		/// RequestPosition and SetPosition pass only the sender; no position value travels with the
		/// event.
		/// </summary>
		public void RequestPosition(object sender) { PositionRequested?.Invoke(sender); }

		public void SetPosition(object sender) { PositionSet?.Invoke(sender); }

		public void MinMaxChanged(object sender) { MinMaxChange?.Invoke(sender); }

		/// <summary>
		/// Per-instance GUID key, fixed after construction.
		/// </summary>
		public string UniqueKey { get; } = Guid.NewGuid().ToString();
	}
}
