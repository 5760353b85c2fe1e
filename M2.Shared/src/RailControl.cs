/*
 * Base rail control whose virtual members default to inert behaviour: position setters and motion
 * calls do nothing, and limits and step size read 0. Status starts as Errored and has no setter
 * here, so subclasses change _status directly. IRailControlChange listeners hear MinMaxChanged
 * whenever h2 or ZCam is set. EventRefresh and CopyCallbacks replay the ready or errored state to
 * a listener.
 */
using M2.Shared.Routers;
using M2.Interfaces.TableControl;

using Fenreria.Shared;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared
{
	public class RailControl : IRailControl
	{
		protected RailStatus _status = RailStatus.Errored;  // init to error
		protected double? _currentPosition;

		public virtual void Calibrate() { }
		public virtual double? CurrentPosition { get { return _currentPosition; } }
		public virtual double Position { set { } }
		public virtual double PositionSet { set { } }
		public virtual void Stop() { }
		public virtual void GoToHome() { }
		public RailStatus Status { get { return _status; } }
		public virtual double MinPosition { get { return 0; } }
		public virtual double MaxPosition { get { return 0; } }

		// only called by z generator
		private double _h2;
		/// <summary>
		/// These setters notify on every assignment, even when the value is unchanged.
		/// </summary>
		public virtual double h2 { protected get { return _h2; } set { _h2 = value; _callbacks.CallAll(cb => cb.MinMaxChanged(this)); } }

		private double _zCam;
		public virtual double ZCam { protected get { return _zCam; } set { _zCam = value; _callbacks.CallAll(cb => cb.MinMaxChanged(this)); } }

		public virtual double StepSize { get { return 0; } }

		public bool AddCallback(IServerChange callback)
		{
			return _callbacks.AddCallback(callback as IRailControlChange);
		}

		public bool RemoveCallback(IServerChange callback)
		{
			return _callbacks.RemoveCallback(callback as IRailControlChange);
		}

		public void EventRefresh(IServerChange callback)
		{
			var c = callback as IRailControlChange;
			if (c == null)
				return;

			// Only Ready is reported as ready; every other status, including the initial Errored,
			// is sent as RailErrored.
			if (Status == RailStatus.Ready)
				c.RailIsReady(this);
			else
				c.RailErrored(this);
		}

		protected ServerChangeCollection<IRailControlChange> _callbacks = new ServerChangeCollection<IRailControlChange>();

		public void CopyCallbacks(ISupportServerChange supportServerChange)
		{
			foreach (var callbacks in _callbacks.GetCallbacks())
			{
				supportServerChange.AddCallback(callbacks);
				supportServerChange.EventRefresh(callbacks);
			}
			_callbacks.Clear();
		}

	};
}
