/*
 * Announces finished attenuation: AttenuationComplete forwards its sender to every
 * AttenuationCompleted subscriber.
 */
using System;
using M2.Interfaces.ResultEngine;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
	public class AttenuationManagerRouter : SingletonRefObject, IAttenuationManagerChange, IServerChange, IUniqueKey
	{
		public event Void_Object AttenuationCompleted;


		public void AttenuationComplete(object sender) { AttenuationCompleted?.Invoke(sender); }


		/// <summary>
		/// A new GUID string is made per instance and never changes afterward.
		/// </summary>
		public string UniqueKey { get; } = Guid.NewGuid().ToString();
	}
}
