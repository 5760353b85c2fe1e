/*
 * Precision settings as seen by the table control layer: orientation, pro-hardware flag,
 * calibrated camera identity and four read-write doubles.
 */
namespace M2.Interfaces.TableControl
{
	public interface IPrecisionControl
	{
		bool IsProHardware { get; }

		TableOrientation TableOrientation { get; }

		int CalibratedCameraSN { get; set; }

		int CalibratedCameraModel { get; set; }

		double Fx { get; set; }

		double Fy { get; set; }

		double ODx { get; set; }

		double ODy { get; set; }
	}
}
