/*
 * Immutable holder for X and Y variances, their covariance and a Z location, all set once through
 * the constructor.
 */
using M2.Interfaces.ResultEngine;
using Fenreria.Shared;

namespace M2.Shared
{
	public class CovMatrix : ICovMatrix
	{
		public CovMatrix(double Vx, double Vy, double CVxy, double Zloc)
		{
			X2 = Vx;
			Y2 = Vy;
			XY = CVxy;
			ZLoc = Zloc;
		}

		public double X2 { get; }
		public double Y2 { get; }
		public double XY { get; }
		public double ZLoc { get; }
	}
}
