/*
 * Forwards fitted-divergence setting changes from SettingEnabledChange to EnableSettingChanged;
 * unlike most routers here it does not derive from SingletonRefObject.
 */
using System;
using M2.Interfaces.ResultEngine;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
	public class FittedDivergenceRouter : IFittedDivergenceChange, IServerChange, IUniqueKey
	{
		public event Void_Object EnableSettingChanged;
		public void SettingEnabledChange(object sender) { EnableSettingChanged?.Invoke(sender); }

		public string UniqueKey { get; } = Guid.NewGuid().ToString();
	}
}
