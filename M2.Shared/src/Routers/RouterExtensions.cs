/*
 * Turns the events of several router objects into Rx observables, so consumers can use LINQ
 * operators instead of attaching handlers by hand. Each method wraps one event with
 * Observable.Create: every subscription attaches its own handler to the router, and disposing that
 * subscription detaches it again. Most handlers cast the event's sender to an interface and push
 * one of its properties, read when the event fires. The rest push the event's bool argument or
 * Unit. None of these sequences ever calls OnCompleted or OnError.
 */
using System;
using System.Reactive.Linq;
using M2.Interfaces.DataSource;
using M2.Interfaces.Run;
using M2.Interfaces.TableControl;
using Fenreria.Interfaces.Events;
using Fenreria.TreePattern.Interfaces;
using System.Reactive;
using M2.Interfaces.ResultEngine;
using M2.Interfaces;

namespace M2.Shared.Routers
{
	public static class RouterExtensions
    {

		public static IObservable<double> ObserveAttenuationStatusChange(this AttenuationControlRouter router)
		{
			// Nothing is attached until someone subscribes, and two subscribers mean two handlers
			// on the router, each fired for every event.
			return Observable.Create<double>(obs =>
			{
				// If the sender is not an IAttenuationControl, the cast throws
				// InvalidCastException inside the router's invocation, so the exception reaches
				// whoever raised the event, not the subscriber's OnError.
				Void_Object handler = control => obs.OnNext(((IAttenuationControl)control).Attenuation);
				router.StatusChange += handler;
				// The returned action runs on dispose and must remove the same delegate instance,
				// which is why the lambda is kept in a local rather than written inline twice.
				return () => router.StatusChange -= handler;
			});
		}

		public static IObservable<ITInfo> ObserveChanged(this MotorControllerChangeRouter router)
		{

			return Observable.Create<ITInfo>(
				obs =>
				{
					// Pushes the sender's CurrentTable rather than the sender itself;
					// MCDisconnected below uses the same projection.
					Void_Object handler = t => obs.OnNext(((ITableSelectConnect)t).CurrentTable);

					router.MCChanged += handler;

					return () => router.MCChanged -= handler;
				}
			);
		}

		public static IObservable<Unit> ObserveChanging(this MotorControllerChangeRouter router)
		{
			return Observable.Create<Unit>(
				obs =>
				{
					// The sender is ignored; subscribers only learn that a change is starting.
					Void_Object handler = s => obs.OnNext(Unit.Default);

					router.MCChanging += handler;

					return () => router.MCChanging -= handler;
				}
			);
		}

		public static IObservable<ITInfo> ObserveDisconnected(this MotorControllerChangeRouter router)
		{
			return Observable.Create<ITInfo>(
				obs =>
				{
					Void_Object handler = t => obs.OnNext(((ITableSelectConnect)t).CurrentTable);

					router.MCDisconnected += handler;

					return () => router.MCDisconnected -= handler;
				}
			);
		}

		public static IObservable<Unit> ObserveFrameAdded(this RunManagerRouter router)
		{
			return Observable.Create<Unit>(
				obs =>
				{
					Void_Void handler = () => obs.OnNext(Unit.Default);

					router.FrameAdded += handler;

					return () => router.FrameAdded -= handler;
				}
			);
		}

		public static IObservable<bool> ObserveIsCapturingAdditionalFrameChanged(this RunManagerRouter router)
		{
			return Observable.Create<bool>(
				obs =>
				{
					// The method group obs.OnNext matches Void_Bool directly, so the event's bool
					// argument is forwarded unchanged with no sender involved.
					Void_Bool handler = obs.OnNext;

					router.IsCapturingAdditionalFrameChanged += handler;

					return () => router.IsCapturingAdditionalFrameChanged -= handler;
				}
			);
		}

		public static IObservable<double?> ObservePositionRequested(this RailControlRouter router)
		{
			return Observable.Create<double?>(
				obs =>
				{
					// CurrentPosition is forwarded as a double?, so a null value reaches
					// subscribers as null instead of being filtered out.
					Void_Object handler = s => obs.OnNext(((IRailControl)s).CurrentPosition);

					router.PositionRequested += handler;

					return () => router.PositionRequested -= handler;
				}
			);
		}

		public static IObservable<bool> ObserverCurveFitAvailable(this FitAvailableRouter router)
		{
			return Observable.Create<bool>(
				obs =>
				{
					Void_Bool handler = obs.OnNext;

					router.FitAvailableChange += handler;

					return () => router.FitAvailableChange -= handler;
				}
			);
		}

		public static IObservable<Interfaces.Run.RunMode> ObserveRunModeChanged(this MultiRunManagerRouter router)
		{

			return Observable.Create<Interfaces.Run.RunMode>(
				obs =>
				{
					// The value is read from the sender only when the event fires, so nothing is
					// replayed at subscribe time and a new subscriber waits for the next change.
					Void_Object handler = s => obs.OnNext(((Interfaces.Run.IMultiRunManager)s).RunMode);

					router.RunModeChanged += handler;

					return () => router.RunModeChanged -= handler;
				}
			);
		}

		public static IObservable<int> ObserveRunsCompletedChanged(this MultiRunManagerRouter router)
		{

			return Observable.Create<int>(
				obs =>
				{
					Void_Object handler = s => obs.OnNext(((Interfaces.Run.IMultiRunManager)s).RunsCompleted);

					router.RunsCompletedChanged += handler;

					return () => router.RunsCompletedChanged -= handler;
				}
			);
		}

		public static IObservable<Unit> ObserveRunSeriesCompleted(this MultiRunManagerRouter router)
		{
			return Observable.Create<Unit>(
				obs =>
				{
					// The discard drops the sender; RunSeriesCompleted and RunSeriesStarted are
					// signalled only as Unit.
					Void_Object handler = _ => obs.OnNext(Unit.Default);

					router.RunSeriesCompleted += handler;

					return () => router.RunSeriesCompleted -= handler;
				}
			);
		}

		public static IObservable<Unit> ObserveRunSeriesStarted(this MultiRunManagerRouter router)
		{
			return Observable.Create<Unit>(
				obs =>
				{
					Void_Object handler = _ => obs.OnNext(Unit.Default);

					router.RunSeriesStarted += handler;

					return () => router.RunSeriesStarted -= handler;
				}
			);
		}

		public static IObservable<int> ObserveRunsToCompleteChanged(this MultiRunManagerRouter router)
		{

			return Observable.Create<int>(
				obs =>
				{
					Void_Object handler = s => obs.OnNext(((Interfaces.Run.IMultiRunManager)s).RunsToComplete);

					router.RunsToCompleteChanged += handler;

					return () => router.RunsToCompleteChanged -= handler;
				}
			);
		}

		/// <summary>
		/// Overloads the RunManagerRouter version below, and the compiler picks one by the router's
		/// type; this one listens to StatusChange, that one to StatusChanged.
		/// </summary>
		public static IObservable<BSQConnectorStatus> ObserveStatusChange(this BSQConnectionRouter router)
		{
			return Observable.Create<BSQConnectorStatus>(obs =>
			{
				Void_Object handler = connector => obs.OnNext(((IBSQConnector)connector).Status);
				router.StatusChange += handler;
				return () => router.StatusChange -= handler;
			});
		}

		public static IObservable<CalibrationStatus> ObserveCalibrationChange(this CalibrationVerifierRouter router)
		{
			return Observable.Create<CalibrationStatus>(observer =>
			{
				Void_Object handler = verifier => observer.OnNext(((ICalibrationVerifier)verifier).Calibration);
				router.CalibrationChange += handler;
				return () => router.CalibrationChange -= handler;
			});
		}

		public static IObservable<RunStatus> ObserveStatusChange(this RunManagerRouter router)
		{
			return Observable.Create<RunStatus>(obs =>
			{
				Void_Object handler = connector => obs.OnNext(((IRunManager)connector).Status);
				router.StatusChanged += handler;
				return () => router.StatusChanged -= handler;
			});
		}

		public static IObservable<bool> ObserveAutoRunChange(this SimulatorAutoRunRouter router)
		{
			return Observable.Create<bool>(obs =>
			{
				Void_Object handler = connector => obs.OnNext(((ISimulatorAutoRunConfigurer)connector).AutoRun);
				router.AutoRunChange += handler;
				return () => router.AutoRunChange -= handler;
			});
		}

		public static IObservable<bool> ObserveAutoUltracalChange(this SimulatorAutoRunRouter router)
		{
			return Observable.Create<bool>(obs =>
			{
				Void_Object handler = connector => obs.OnNext(((ISimulatorAutoRunConfigurer)connector).AutoUltracal);
				router.AutoUltracalChange += handler;
				return () => router.AutoUltracalChange -= handler;
			});
		}

		public static IObservable<bool> ObserveZLocationChange(this SimulatorAutoRunRouter router)
		{
			return Observable.Create<bool>(obs =>
			{
				// Reads AutoZLocation, although the method name drops the Auto prefix.
				Void_Object handler = connector => obs.OnNext(((ISimulatorAutoRunConfigurer)connector).AutoZLocation);
				router.AutoZLocationChange += handler;
				return () => router.AutoZLocationChange -= handler;
			});
		}

	}
}
