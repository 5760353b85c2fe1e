using System.Reactive;
using System.Windows;

using EvsaLix.Results;
using EvsaLix.Results.Translation;
using EvsaLix.UI.BeamDisplay;

namespace EvsaLix.UI.Adapters;

/// <summary>
/// Connects a beam display to frame data: the current frame, the cursor and its angle, the aperture
/// overlays, and conversion between view and data coordinates.
/// </summary>
public interface IBeamDisplayAdapter : IDisposable, IAsyncSubscribable
{
	IObservable<FrameDisplay> FrameChanged { get; }

	FrameDisplay CurrentFrame { get; }

	/// <summary>
	/// Emits the cursor position together with its angle.
	/// </summary>
	IObservable<(Point, double)> CursorPositionChanged { get; }

	Point CursorPosition { get; }

	double CursorAngle { get; }

	IObservable<BeamDisplayApertureOverlay> ManualApertureChanged { get; }

	IObservable<BeamDisplayApertureOverlay> AutoApertureChanged { get; }

	IObservable<Unit> ProcessingFinished { get; }

	IObservable<bool> IsCursorEnabledChange { get; }

	bool IsCursorEnabled { get; }

	/// <summary>
	///     Gets the intensity at position. The position may be translated (calibrated) or not, depending on
	///     how the user wants the coordinates displayed, and how the data appears to us. Try to make sure
	///     translated data is used if possible.
	/// </summary>
	/// <returns> The intensity at position. </returns>
	PositionalIntensity GetIntensityAtPosition(Point? position);

	/// <summary>
	/// A null value clears the override so the cursor follows its usual source again.
	/// </summary>
	void OverrideCursorPosition(Point? value);

	void OverrideCursorAngle(double? value);

	void SetCursorTracking(CrosshairTracking tracking);

	/// <summary>
	/// The four translate methods convert between view coordinates and data coordinates, in one
	/// direction each.
	/// </summary>
	Point TranslatePositionFromView(Point point);

	Point TranslatePositionToView(Point point);

	double TranslateAngleFromView(double angle);

	double TranslateAngleToView(double angle);

	/// <summary>
	///     Gets the translator. This translator is used to translate data from the raw values to
	///     user-defined translated values.
	/// </summary>
	/// <value> The translator. Null when no translator is available. </value>
	IPETranslator Translator { get; }
}
