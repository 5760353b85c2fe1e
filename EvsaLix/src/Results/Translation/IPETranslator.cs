/*
 * Power/energy translator with an EnergyUnitQuantifier, a settable energy multiplier switch, and
 * conversion to base from a given quantifier.
 */
namespace EvsaLix.Results.Translation
{
    public interface IPETranslator : IResultValueTranslator
    {
        EnergyUnitQuantifier Quantifier { get; }
        bool ApplyEnergyMultiplier { get;  set; }

        double TranslateToBase(double value, EnergyUnitQuantifier energyUnitQuantifier);
    }
}
