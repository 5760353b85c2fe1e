/*
 * A single read-write Shutter flag for low-level shutter control.
 */
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.TableControl
{
	public interface IMotorControllerShutterAPI
	{
		bool Shutter { get; set; }
	}
}
