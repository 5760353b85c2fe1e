/*
 * Relays motor-controller changing, changed and disconnected notices through three independent
 * events; each method feeds one event only, and nothing enforces a changing-then-changed order.
 */
using System;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
	public class MotorControllerChangeRouter : SingletonRefObject, IMotorControllerChange,IServerChange,IUniqueKey
	{
		public event Void_Object MCChanging;
		public event Void_Object MCChanged;
		public event Void_Object MCDisconnected;

		public void MotorControllerChanging(object sender) { MCChanging?.Invoke(sender); }
		public void MotorControllerChanged(object sender) { MCChanged?.Invoke(sender); }
		public void MotorControllerDisconnected(object sender) { MCDisconnected?.Invoke(sender); }

		/// <summary>
		/// GUID created per instance at construction.
		/// </summary>
		public string UniqueKey { get; } = Guid.NewGuid().ToString();
	}
}
