/*
 * Y-coordinate length translator that also uses an origin centre Y; its overloads take the origin
 * explicitly, with units, pixel pitch and optical scale multiplier optional and nullable.
 */
namespace EvsaLix.Results.Translation
{
    public interface IYCoordTranslator : ILengthTranslator 
    {
        double OriginCenterY { get; }

        double TranslateToBase(double value, double originCenterY, LengthUnits? lengthUnits = null, double? pixelPitch = null, double? opticalScaleMultiplier = null);
        double Translate(double value, double originCenterY, LengthUnits? lengthUnits = null, double? pixelPitch = null, double? opticalScaleMultiplier = null);
    }
}
