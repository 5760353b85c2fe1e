/*
 * Declares how callers manage overlays on a beam display: an overlay is added once, then addressed
 * by its identifier to show, hide, remove, recolour or restyle it. Each Update method is typed to
 * one overlay kind (aperture, line, multi-point, path or polyline) and hands the caller the
 * overlay to change through a callback, instead of taking a new overlay.
 */
using System.Windows.Media;

namespace EvsaLix.UI.BeamDisplay
{
	public interface IBeamDisplayOverlayable
	{
		void AddOverlay(BeamDisplayOverlay overlay);

		void HideOverlay(BeamDisplayOverlayIdentifier identifier);

		void RemoveOverlayByName(BeamDisplayOverlayIdentifier identifier);

		void ShowOverlay(BeamDisplayOverlayIdentifier identifier);

		void UpdateApertureOverlay(
			BeamDisplayOverlayIdentifier identifier,
			Action<BeamDisplayApertureOverlay> updateAction);

		void UpdateLineOverlay(
			BeamDisplayOverlayIdentifier identifier,
			Action<BeamDisplayLineOverlay> updateAction);

		void UpdateMultiPointOverlay(
			BeamDisplayOverlayIdentifier identifier,
			Action<BeamDisplayMultiPointOverlay> updateAction);

		void UpdatePathOverlay(
			BeamDisplayOverlayIdentifier identifier,
			Action<BeamDisplayPathOverlay> updateAction);

		void UpdatePolylineOverlay(
			BeamDisplayOverlayIdentifier identifier,
			Action<BeamDisplayPolylineOverlay> updateAction);

		/// <summary>
		/// Colour and stroke thickness are set directly by value, with no callback.
		/// </summary>
		void SetOverlayColor(
			BeamDisplayOverlayIdentifier identifier,
			Color color);

		void SetOverlayStrokeThickness(
			BeamDisplayOverlayIdentifier identifier,
			double thickness);
	}
}
