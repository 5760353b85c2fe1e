/*
 * Relays attenuation-control status changes: StatusChanged passes its sender unchanged to every
 * StatusChange subscriber and does nothing when none are attached.
 */
using System;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
	public class AttenuationControlRouter : SingletonRefObject, IAttenuationControlChange, IServerChange, IUniqueKey
	{
		public event Void_Object StatusChange;

		public void StatusChanged(object sender) { StatusChange?.Invoke(sender); }


		public string UniqueKey { get; } = Guid.NewGuid().ToString();
	}
}
