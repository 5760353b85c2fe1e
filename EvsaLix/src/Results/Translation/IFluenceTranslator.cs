/*
 * Energy translator adding a settable, nullable EnergyUnitQuantifier override.
 */
namespace EvsaLix.Results.Translation
{
    public interface IFluenceTranslator : IPETranslator
    {
        EnergyUnitQuantifier? QuantifierOverride { get;  set; }
    }
}
