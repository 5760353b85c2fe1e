/*
 * X-coordinate length translator that also uses an origin centre X; its overloads take the origin
 * explicitly, with units, pixel pitch and optical scale multiplier optional and nullable.
 */
namespace EvsaLix.Results.Translation
{
    public interface IXCoordTranslator : ILengthTranslator
    {
        double OriginCenterX { get; }

        double TranslateToBase(double value, double originCenterX, LengthUnits? lengthUnits = null, double? pixelPitch = null, double? opticalScaleMultiplier = null);
        double Translate(double value, double originCenterX, LengthUnits? lengthUnits = null, double? pixelPitch = null, double? opticalScaleMultiplier = null);
    }
}
