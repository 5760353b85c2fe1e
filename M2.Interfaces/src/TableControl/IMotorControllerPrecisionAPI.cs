/*
 * Low-level precision calls: table orientation, pro-hardware flag, camera identity, and double
 * values read and written by integer index.
 */
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.TableControl
{
	public interface IMotorControllerPrecisionAPI
	{
		TableOrientation TableOrientation { get; }

		bool IsProHardware { get; }

		int CameraSerialNumber { get; set; }

		int CameraModel { get; set; }

		double ReadDoubleValue(int index);

		void WriteDoubleValue(int index, double value);
	}
}
