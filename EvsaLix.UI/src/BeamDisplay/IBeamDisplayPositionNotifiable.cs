/*
 * Receives a cursor override position, a cursor override angle and the mouse position, each
 * nullable so that a caller can pass no value.
 */
using System.Windows;

namespace EvsaLix.UI.BeamDisplay;

public interface IBeamDisplayPositionNotifiable
{
	void HandleCursorOverridePosition(Point? position);

	void HandleCursorOverrideAngle(double? angle);

	void HandleMousePosition(Point? position);
}
