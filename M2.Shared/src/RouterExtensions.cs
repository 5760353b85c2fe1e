/*
 * Turns a RunManagerRouter's status and method events into Rx observables. Each subscription
 * attaches its own handler, which casts the sender to IRunManager and emits its current value;
 * disposing the subscription detaches that handler.
 */
using M2.Interfaces.Run;
using M2.Shared.Routers;
using Fenreria.Interfaces.Events;
using System;
using System.Reactive.Linq;

namespace M2.Shared
{
	public static class RouterExtensions
	{
		public static IObservable<RunStatus> ObserveStatusChange(this RunManagerRouter router)
		{
			return Observable.Create<RunStatus>(obs =>
			{
				Void_Object handler = sender => obs.OnNext(((IRunManager)sender).Status);
				router.StatusChanged += handler;

				return () => router.StatusChanged -= handler;
			});
		}

		public static IObservable<RunMethods> ObserveMethodChange(this RunManagerRouter router)
		{
			return Observable.Create<RunMethods>(obs =>
			{
				Void_Object handler = sender => obs.OnNext(((IRunManager)sender).Method);
				router.MethodChanged += handler;

				return () => router.MethodChanged -= handler;
			});
		}

	}
}
