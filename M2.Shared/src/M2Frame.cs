/*
 * Mutable record of one measurement frame: a Z location plus beam widths and centroid in X and Y.
 * The parameterless constructor chains to the full one with zeros, and the Z value is wrapped in a
 * ZLocation object.
 */
using Fenreria.Interfaces;
using Fenreria.Shared;
using Fenreria.TreePattern;
using M2.Interfaces;
using M2.Interfaces.BeamAnalyzer;
using M2.Shared.Routers;
using M2.Interfaces.ResultEngine;

namespace M2.Shared
{
	public class M2Frame : IM2Frame
	{
		public M2Frame() : this(default(double), default(double), default(double), default(double), default(double))
		{
		}

		public M2Frame(double zLocation, double beamWidthX, double beamWidthY, double centroidX = default(double), double centroidY = default(double))
		{
			ZLocation = new ZLocation(zLocation);
			BeamWidthX = beamWidthX;
			BeamWidthY = beamWidthY;
			CentroidX = centroidX;
			CentroidY = centroidY;
		}

		public double CentroidY { get; set; }
		public double CentroidX { get; set; }
		public ZLocation ZLocation { get; set; }
		public double BeamWidthX { get; set; }
		public double BeamWidthY { get; set; }
	}
}
