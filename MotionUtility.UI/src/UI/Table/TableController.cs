/*
 * Adapts the device control objects to the ITableController properties and observables. The
 * constructor registers router callbacks on the select-connect, rail and attenuation controls. A
 * motor-controller change republishes attenuation, rail position, limits and visibility. Rail
 * status and min/max callbacks push stopped state and positions, while attenuation changes come
 * straight from the attenuation router's observable. Disposal removes the select-connect and
 * attenuation callbacks.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using EvsaLix.Extensions;
using M2.Interfaces.TableControl;
using M2.Shared.Routers;
using Fenreria.Interfaces;
using Fenreria.TreePattern;

namespace MotionUtility.UI.Table
{
	public class TableController : DisposableBase, ITableController
	{
		private readonly IAttenuationControl _attenuationControl;
		private readonly IBeamStreamSettings _beamStreamSettings;
		private readonly IRailControl _railControl;
		private readonly ITableSelectConnect _tableSelectConnect;
		private readonly Subject<double> _attenuation = new Subject<double>();
		private readonly object _attenuationGate = new object();
		private readonly Subject<bool> _isAttenuatingChange = new Subject<bool>();
		private readonly Subject<bool> _isStoppedSubject = new Subject<bool>();
		private readonly Subject<bool> _isVisibleSubject = new Subject<bool>();
		private readonly MotorControllerChangeRouter _motorControllerChangeRouter = new MotorControllerChangeRouter();
		private readonly RailControlRouter _railControlRouter = new RailControlRouter();
		private readonly Subject<double> _railMaximum = new Subject<double>();
		private readonly Subject<double> _railMinimum = new Subject<double>();
		private readonly Subject<double> _railPosition = new Subject<double>();
		private readonly Subject<int> _serialNumber = new Subject<int>();
		private readonly Subject<int> _version = new Subject<int>();
		private readonly Subject<double> _zFix = new Subject<double>();
		private readonly Subject<double> _zLens = new Subject<double>();
		private bool _isAttenuating;

		public TableController(ITableSelectConnect tableSelectConnect, IAttenuationControl attenuationControl, IRailControl railControl,
			IBeamStreamSettings beamStreamSettings)
		{
			_tableSelectConnect = tableSelectConnect;
			_attenuationControl = attenuationControl;
			_railControl = railControl;
			_beamStreamSettings = beamStreamSettings;

			// Handlers are attached before the router is registered, so any change delivered by
			// registration or by the EventRefresh call reaches MotorControllerChanged.
			_motorControllerChangeRouter.MCChanged += MotorControllerChanged;
			_tableSelectConnect.AddCallback(_motorControllerChangeRouter);
			_tableSelectConnect.EventRefresh(_motorControllerChangeRouter);
			_railControlRouter.PositionSet += RailStatusChanged;
			_railControlRouter.RailReady += RailStatusChanged;
			_railControlRouter.MinMaxChange += RailMinMaxChanged;
			_railControl.AddCallback(_railControlRouter);
			_railControl.EventRefresh(_railControlRouter);

			var attenuationRouter = new AttenuationControlRouter();
			_attenuationControl.AddCallback(attenuationRouter);
			AttenuationChanged = attenuationRouter.ObserveAttenuationStatusChange();

			// Tied to this instance's disposal, so disposing removes the attenuation callback; the
			// select-connect callback is removed in Dispose(bool).
			Disposable.Create(() =>
				{
					_attenuationControl.RemoveCallback(attenuationRouter);
				})
				.DisposeWith(this);
		}

		public IObservable<bool> IsVisibleChange => _isVisibleSubject;

		/// <summary>
		/// Stays false until the first motor-controller change reports detected hardware.
		/// </summary>
		public bool IsVisible { get; private set; }

		private void MotorControllerChanged(object sender)
		{
			_attenuation.OnNext(_attenuationControl.Attenuation);

			// A null current position is published as 0.
			_railPosition.OnNext(_railControl.CurrentPosition ?? default);
			_railMinimum.OnNext(_railControl.MinPosition);
			_railMaximum.OnNext(_railControl.MaxPosition);

			IsVisible = _tableSelectConnect.HardwareDetected;
			_isVisibleSubject.OnNext(_tableSelectConnect.HardwareDetected);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_tableSelectConnect.RemoveCallback(_motorControllerChangeRouter);
			}

			base.Dispose(disposing);
		}

		public IObservable<int> SerialNumberChanged => _serialNumber;
		public int SerialNumber
		{
			get => _beamStreamSettings.SerialNumber;
			set => _beamStreamSettings.SerialNumber = value;
		}

		public IObservable<int> VersionChanged => _version;
		public int Version
		{
			get => _beamStreamSettings.Version;
			set => _beamStreamSettings.Version = value;
		}

		public IObservable<double> ZFixChanged => _zFix;
		public double ZFix
		{
			get => _beamStreamSettings.ZFix;
			set => _beamStreamSettings.ZFix = value;
		}

		public IObservable<double> ZLensChanged => _zLens;
		public double ZLens
		{
			get => _beamStreamSettings.ZLens;
			set => _beamStreamSettings.ZLens = value;
		}

		public IObservable<double> AttenuationChanged { get; }
		public double Attenuation
		{
			get => _attenuationControl.Attenuation;
			set
			{
				// Writes only when the new value differs by more than 0.99. For example, with a
				// current value of 10, setting 10.5 (difference 0.5) is ignored, while setting
				// 11.5 (difference 1.5) is written.
				if (Math.Abs(_attenuationControl.Attenuation - value) > 0.99)
				{
					// The lock serialises concurrent sets. The finally block ensures observers see
					// IsAttenuating return to false even if the device write throws.
					lock (_attenuationGate)
					{
						try
						{
							IsAttenuating = true;
							_attenuationControl.Attenuation = value;
						}
						finally
						{
							IsAttenuating = false;
						}
					}
				}
			}
		}

		public bool IsAttenuating
		{
			get => _isAttenuating;
			set
			{
				_isAttenuating = value;
				_isAttenuatingChange.OnNext(value);
			}
		}

		public IObservable<bool> IsAttenuatingChange => _isAttenuatingChange;

		private void RailStatusChanged(object sender)
		{
			// Any status other than Moving counts as stopped. The position is republished only
			// once the rail has stopped.
			IsStopped = _railControl.Status != RailStatus.Moving;
			_isStoppedSubject.OnNext(IsStopped);
			if (IsStopped)
			{
				_railPosition.OnNext(_railControl.CurrentPosition ?? default);
			}
		}

		public IObservable<double> RailPositionChanged => _railPosition;
		public double RailPosition
		{
			get => _railControl.CurrentPosition ?? default;
			// The setter writes the target Position while the getter reads CurrentPosition, so a
			// read straight after a set can still return the old position until the rail moves.
			set => _railControl.Position = value;
		}

		private void RailMinMaxChanged(object sender)
		{
			_railPosition.OnNext(_railControl.CurrentPosition ?? default);
			_railMinimum.OnNext(_railControl.MinPosition);
			_railMaximum.OnNext(_railControl.MaxPosition);
		}

		public IObservable<double> RailMinimumChanged => _railMinimum;
		public double RailMinimum => _railControl.MinPosition;

		public IObservable<double> RailMaximumChanged => _railMaximum;
		public double RailMaximum => _railControl.MaxPosition;

		public IObservable<bool> IsStoppedChanged => _isStoppedSubject;
		/// <summary>
		/// Stays false until the first rail status callback arrives.
		/// </summary>
		public bool IsStopped { get; private set; }

		public void RailStop()
		{
			_railControl.Stop();
		}
	}
}
