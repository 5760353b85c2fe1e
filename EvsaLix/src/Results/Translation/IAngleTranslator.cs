/*
 * Angle translator that reports current and default AngleUnits and converts to base from given
 * units.
 */
namespace EvsaLix.Results.Translation
{
    public interface IAngleTranslator : IResultValueTranslator
    {
        AngleUnits AngleUnits { get; }

        AngleUnits DefaultUnits { get; }

        double TranslateToBase(double value, AngleUnits angleUnits);
    }
}
