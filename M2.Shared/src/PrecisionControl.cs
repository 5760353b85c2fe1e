/*
 * Abstract contract for precision calibration hardware: read-only hardware type and table
 * orientation, plus settable calibrated camera serial and model and Fx, Fy, ODx and ODy values
 * that subclasses must store.
 */
using M2.Shared.Routers;
using M2.Interfaces.TableControl;

using Fenreria.Shared;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared
{
	public abstract class PrecisionControl : IPrecisionControl
	{
		// -------- IPrecisionControl -------
		// read-only props
		public abstract bool IsProHardware { get; }
		public abstract TableOrientation TableOrientation { get; }

		// read-write props
		public abstract int CalibratedCameraSN { get; set; }
		public abstract int CalibratedCameraModel { get; set; }


		public abstract double Fx { get; set; }
		public abstract double Fy { get; set; }
		public abstract double ODx { get; set; }
		public abstract double ODy { get; set; }

	}
}
