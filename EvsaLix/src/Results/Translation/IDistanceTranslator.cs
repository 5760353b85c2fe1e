/*
 * Distance translator with current and default LengthUnits, adding overloads that translate to and
 * from base using explicitly given units.
 */
namespace EvsaLix.Results.Translation
{
    public interface IDistanceTranslator : IResultValueTranslator
    {
        LengthUnits DistanceUnits { get; }
        LengthUnits DefaultUnits { get; }

        double Translate(double value, LengthUnits distancUnits);

        double TranslateToBase(double value, LengthUnits distanceUnits);
    }
}
