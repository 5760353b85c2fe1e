/*
 * Base attenuation control whose subclasses override the motion members: Increase and Decrease
 * throw unless overridden, Stop reports true and GoToHome does nothing. Status changes are pushed
 * to the IAttenuationControlChange listeners held in _callbacks. CopyCallbacks hands those
 * listeners to another object and empties this one's list.
 */
using System;
using M2.Shared.Routers;
using M2.Interfaces.TableControl;
using Fenreria.Shared;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared
{
	public class AttenuationControl : IAttenuationControl
	{
		protected AttenuationControlStatus _status;
		public virtual double Attenuation {get;set;}
		public virtual void GoToHome() {}
		public virtual bool Increase()
		{
			throw new NotImplementedException();
		}
		public virtual bool Decrease()
		{
			throw new NotImplementedException();
		}
		public virtual bool Stop()
		{
			return true;
		}
		public virtual AttenuationControlStatus Status
		{
			get { return _status; }
			protected set
			{
				// Assigning the current value again returns early, so listeners hear only real
				// transitions.
				if ( value == _status )
					return;
				_status = value;

				_callbacks.CallAll(cb => cb.StatusChanged(this));
			}
		}

		protected ServerChangeCollection<IAttenuationControlChange> _callbacks = new ServerChangeCollection<IAttenuationControlChange>();

		public bool AddCallback(IServerChange callback)
		{
			return _callbacks.AddCallback(callback as IAttenuationControlChange);
		}

		public bool RemoveCallback(IServerChange callback)
		{
			return _callbacks.RemoveCallback(callback as IAttenuationControlChange);
		}

		public void EventRefresh(IServerChange callback)
		{
			var c = callback as IAttenuationControlChange;
			c?.StatusChanged(this);
		}

		/// <summary>
		/// Each listener is registered on the target and refreshed at once so it learns the
		/// target's state; the list is then cleared, so this object stops notifying them.
		/// </summary>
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
