/*
 * Describes the table surface that the view models use. Each value pairs a property with an
 * observable meant to push new values. Settable ones write through to the device; rail limits and
 * the stopped, attenuating and visible flags are read-only; and RailStop halts the rail.
 * Implementations are disposable, so release them when done.
 */
using System;

namespace MotionUtility.UI
{
	public interface ITableController : IDisposable
	{
		IObservable<int> SerialNumberChanged { get; }
		int SerialNumber { get; set; }
		
		IObservable<int> VersionChanged { get; }
		int Version { get; set; }
		
		IObservable<double> ZFixChanged { get; }
		double ZFix { get; set; }
		
		IObservable<double> ZLensChanged { get; }
		double ZLens { get; set; }
		
		IObservable<double> AttenuationChanged { get; }
		double Attenuation { get; set; }
		bool IsAttenuating { get; }
		IObservable<bool> IsAttenuatingChange { get; }
		
		IObservable<double> RailPositionChanged { get; }
		double RailPosition { get; set; }
		
		IObservable<double> RailMinimumChanged { get; }
		double RailMinimum { get; }
		
		IObservable<double> RailMaximumChanged { get; }
		double RailMaximum { get; }
		
		IObservable<bool> IsStoppedChanged { get; }
		bool IsStopped { get; }
		void RailStop();
		
		IObservable<bool> IsVisibleChange { get; }
		bool IsVisible { get; }
	}
}
