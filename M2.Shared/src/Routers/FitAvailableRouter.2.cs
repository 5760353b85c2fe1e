/*
 * Broadcasts whether a curve fit is available: FitAvailable hands its bool straight to
 * FitAvailableChange handlers rather than a sender.
 */
using System;
using M2.Interfaces.ResultEngine;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
	public class FitAvailableRouter : SingletonRefObject, ICurveFitAvailable, IServerChange,IUniqueKey
	{
		public event Void_Bool FitAvailableChange;

		public void FitAvailable(bool available) { FitAvailableChange?.Invoke(available); }

		/// <summary>
		/// Generated once when the instance is built; UniqueKey only reads it.
		/// </summary>
		private string _uniqueKey = Guid.NewGuid().ToString();

		public string UniqueKey { get => _uniqueKey; }
	}
}
