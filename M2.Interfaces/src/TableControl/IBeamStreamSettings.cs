/*
 * Read-write table settings: version and serial number, MMStep, ZFix, ZLens, and the camera model
 * and serial number, with change support.
 */
using Fenreria.TreePattern.Interfaces;
using System;

namespace M2.Interfaces.TableControl
{
	public interface IBeamStreamSettings : ISupportServerChange, ICallbackCopyable
	{
		int Version { get; set; }
		int SerialNumber { get; set; }
		double MMStep { get; set; }
		double ZFix { get; set; }
		double ZLens { get; set; }
		int CameraModel { get; set; }
		int CameraSerialNumber { get; set; }
	}
}
