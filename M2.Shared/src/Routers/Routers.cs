/*
 * Routers implement the change-listener interfaces and relay each callback as a plain .NET event,
 * so callers can subscribe with handlers instead of implementing the interfaces. Each instance
 * gets a new GUID string as its UniqueKey. Every relay method passes the sender through unchanged
 * and does nothing when no handler is attached.
 */
using System;
using M2.Interfaces;
using M2.Interfaces.ResultEngine;
using M2.Interfaces.Run;
using Fenreria.Interfaces.Events;
using Fenreria.Shared;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
	/// <summary>
	/// Automatic point generator
	/// </summary>
	public class AutomaticPointGeneratorRouter : SingletonRefObject, IAutomaticPointGeneratorChange
	{
		public string UniqueKey { get; } = Guid.NewGuid().ToString();

		public event Void_Object StatusChanged;
		public void StatusChange(object sender) { StatusChanged?.Invoke(sender);}
	}

	/// <summary>
	/// Curve estimator
	/// </summary>
	public class CurveEstimatorRouter : SingletonRefObject, ICurveEstimatorChange
	{
		public string UniqueKey { get; } = Guid.NewGuid().ToString();

		public event Void_Object StatusChanged;
		public void StatusChange(object sender) { StatusChanged?.Invoke(sender); }
	}

	/// <summary>
	/// Frame analyzer
	/// </summary>
	public class FrameAnalyzerRouter : SingletonRefObject, IFrameAnalyzerChange
	{
		#region IFrameAnalyzerChange implementation

		public string UniqueKey { get; } = Guid.NewGuid().ToString();

		/// <summary>
		/// The event names differ from the interface methods: StatusSet raises StatusWasSet, and
		/// IgnoreBoundariesChanged raises IgnoreBoundriesChange.
		/// </summary>
		public event Void_Object StatusWasSet;
		public event Void_Object IgnoreBoundriesChange;

		public void StatusSet(object sender)
		{
			StatusWasSet?.Invoke(sender);
		}

		public void IgnoreBoundariesChanged(object sender)
		{
			IgnoreBoundriesChange?.Invoke(sender);
		}
		#endregion
	}

	/// <summary>
	/// Method control
	/// </summary>
	public class MethodZGeneratorRouter : SingletonRefObject, IMethodZGeneratorChange
	{
		#region IMethodZGeneratorChange implementation

		private string _uniqueKey = Guid.NewGuid().ToString();
		public string UniqueKey { get { return _uniqueKey; }  }

		/// <summary>
		/// LocationsChanged and Errored each raise their own event, so a LocationsChange subscriber
		/// does not hear errors.
		/// </summary>
		public event Void_Object LocationsChange;

		public event Void_Object Error;

		public void LocationsChanged(object sender)
		{
			if (LocationsChange != null)
				LocationsChange(sender);
		}

		public void Errored(object sender)
		{
			if (Error != null)
				Error(sender);
		}
		#endregion
	}

	/// <summary>
	/// Results averager
	/// </summary>
	public class ResultsAveragerRouter : SingletonRefObject, IResultsAveragerChange
	{
		public string UniqueKey { get; } = Guid.NewGuid().ToString();

		public event Void_Object AverageNumChanged;
		/// <summary>
		/// Raised only through AverageNumChange; the sender is whatever object the caller passes
		/// in.
		/// </summary>
		public void AverageNumChange(object sender) { AverageNumChanged?.Invoke(sender); }
	}

	/// <summary>
	/// Step mode
	/// </summary>
	public class StepTableZGeneratorRouter : SingletonRefObject, IZGeneratorChange
	{
		#region IZGeneratorChange implementation
		private string _uniqueKey = Guid.NewGuid().ToString();
		public string UniqueKey { get { return _uniqueKey; } }

		public event Void_Object LocationsChange;

		/// <summary>
		/// Same relay as the method Z generator's locations event, reached through
		/// IZGeneratorChange instead.
		/// </summary>
		public void LocationsChanged(object sender)
		{
			if (LocationsChange != null)
				LocationsChange(sender);
		}
		#endregion
	}
}
