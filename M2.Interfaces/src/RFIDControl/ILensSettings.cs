/*
 * Settable description of a lens: serial number, focal and back focal length, center thickness,
 * calibration wavelength, wavelength range and material.
 */
namespace M2.Interfaces.RFIDControl
{
    public interface ILensSettings
    {
        int SerialNumber { get; set; }
        float FocalLength { get; set; }
        float BackFocalLength { get; set; }
        float CenterThickness { get; set; }
        float CalibrationWavelength { get; set; }
        WavelengthRangeEnum WavelengthRange { get; set; }
        MaterialEnum Material { get; set; }
    }
}
