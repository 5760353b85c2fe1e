/*
 * Abstract shutter base that runs the derived open or close step on a task and reports every
 * status change to registered IShutterControlChange callbacks. Each operation publishes a
 * transitional status first, then the derived result, or Error if that step throws.
 */
using System.Threading.Tasks;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces;
using Fenreria.Shared;
using Fenreria.TreePattern.Interfaces;
using IServerChange = Fenreria.TreePattern.Interfaces.IServerChange;

namespace M2.Shared
{
	public abstract class ShutterControl : IShutterControl, ISupportServerChange, ICallbackCopyable
	{
		private readonly ServerChangeCollection<IShutterControlChange> _callbacks = new ServerChangeCollection<IShutterControlChange>("C:\\agent\\_work\\r1\\a\\source\\BeamSquared\\Source\\M2.Shared\\ShutterControl.cs");

		/// <summary>
		/// Derived classes do the hardware work and return the resulting status; the caller's
		/// canceler is passed through.
		/// </summary>
		protected abstract ShutterStatus PerformShutterClose(TaskCanceler taskCanceler);

		protected abstract ShutterStatus PerformShutterOpen(TaskCanceler taskCanceler);

		public bool IsShutterClosed { get; protected set; }

		public ShutterStatus Status { get; private set; }

		public void CloseShutter(TaskCanceler taskCanceler)
		{
			using (var taskCancelerCancellation = new TaskCancelerCancellationTokenWrapper(taskCanceler))
			{
				// The task uses the wrapper's token, and the wrapper is disposed only after
				// WaitAndHandleCancellation returns; if the token is already cancelled, Task.Run
				// skips the delegate and no status is published.
				Task.Run(
					() =>
					{
						// Starts as Error so that an exception from the derived step still
						// publishes Error in the finally block.
						var shutterStatus = ShutterStatus.Error;
						try
						{
							SetStatus(ShutterStatus.Closing);
							shutterStatus = PerformShutterClose(taskCanceler);
						}
						finally
						{
							SetStatus(shutterStatus);
							// Only a Closed result sets the flag; Error or any other result leaves
							// IsShutterClosed as it was.
							if (shutterStatus == ShutterStatus.Closed)
							{
								IsShutterClosed = true;
							}
						}
					},
					taskCancelerCancellation.Token).WaitAndHandleCancellation();
			}
		}

		public void OpenShutter(TaskCanceler taskCanceler)
		{
			using (var taskCancelerCancellation = new TaskCancelerCancellationTokenWrapper(taskCanceler))
			{
				Task.Run(
					() =>
					{
						var shutterStatus = ShutterStatus.Error;
						try
						{
							SetStatus(ShutterStatus.Opening);
							shutterStatus = PerformShutterOpen(taskCanceler);
						}
						finally
						{
							SetStatus(shutterStatus);
							// Only Open clears the flag, mirroring the close path.
							if (shutterStatus == ShutterStatus.Open)
							{
								IsShutterClosed = false;
							}
						}
					},
					taskCancelerCancellation.Token).WaitAndHandleCancellation();
			}
		}

		public bool AddCallback(IServerChange callback)
		{
			return _callbacks.AddCallback(callback as IShutterControlChange);
		}

		public bool RemoveCallback(IServerChange callback)
		{
			return _callbacks.RemoveCallback(callback as IShutterControlChange);
		}

		public void EventRefresh(IServerChange callback)
		{
			(callback as IShutterControlChange)?.StatusChanged(this);
		}

		/// <summary>
		/// Each callback is added to the target, then refreshed so it immediately sees the target's
		/// status; clearing afterwards means this instance notifies nobody.
		/// </summary>
		public void CopyCallbacks(ISupportServerChange supportServerChange)
		{
			foreach (var callback in _callbacks.GetCallbacks())
			{
				supportServerChange.AddCallback(callback);
				supportServerChange.EventRefresh(callback);
			}

			_callbacks.Clear();
		}

		protected void SetStatus(ShutterStatus s)
		{
			Status = s;
			// Runs on the task's thread when called from open or close, so callbacks are invoked
			// off the caller's thread.
			_callbacks.CallAll(cb => { cb.StatusChanged(this); });
		}
	}
}
