/*
 * Scale-aware length translator with default and current LengthUnits and a pixel pitch; its
 * overloads take explicit units plus optional, nullable pixel pitch and optical scale multiplier
 * arguments.
 */
namespace EvsaLix.Results.Translation
{
    public interface ILengthTranslator : IScaleTranslator
    {
        LengthUnits DefaultUnits { get; }
        double PixelPitch { get; }
        LengthUnits LengthUnits { get; }

        double TranslateToBase(double value, LengthUnits lengthUnits, double? pixelPitch = null, double? opticalScaleMultiplier = null);
        double Translate(double value, LengthUnits lengthUnits, double? pixelPitch = null, double? opticalScaleMultiplier = null);
    }
}
