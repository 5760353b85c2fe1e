/*
 * Forwards the sender passed to ZLChanged to ZLensChanged subscribers; with no subscribers the
 * null-conditional call does nothing.
 */
using System;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
	public class BeamStreamSettingsChangeRouter : SingletonRefObject, IBeamStreamSettingsChange, IServerChange, IUniqueKey
	{
		public event Void_Object ZLensChanged;

		public void ZLChanged(object sender) { ZLensChanged?.Invoke(sender); }


		public string UniqueKey { get; } = Guid.NewGuid().ToString();
	}
}
