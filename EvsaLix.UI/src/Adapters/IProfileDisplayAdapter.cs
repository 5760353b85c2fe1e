/*
 * Declares the contract a profile view reads from: a disposable source that gives a location in
 * raw and translated form, units for power, location and beam width, each with a change stream,
 * and a span of profile points.
 */
using System.Reactive;

namespace EvsaLix.UI.Adapters;

#pragma warning disable CA1716 // Identifiers should not match keywords

public interface IProfileDisplayAdapter : IDisposable
{
	bool IsEnabled { get; }

	IObservable<double> LocationChange { get; }

	double Location { get; }

	double TranslatedLocation { get; }

	IObservable<double> TranslatedLocationChange { get; }

	IObservable<Unit> ProcessingFinished { get; }

	IObservable<Unit> ProfileChange { get; }

	string PowerUnits { get; }

	IObservable<string> PowerUnitsChange { get; }

	string LocationUnits { get; }

	IObservable<string> LocationUnitsChange { get; }

	string BeamWidthUnits { get; }

	IObservable<string> BeamWidthUnitsChange { get; }

	Task Disable();

	Task Enable();

	/// <summary>
	/// The result is a ReadOnlySpan, so a caller cannot keep it in a field or across an await and
	/// must copy it to keep it.
	/// </summary>
	ReadOnlySpan<ProfileValue> GetProfile();
}
