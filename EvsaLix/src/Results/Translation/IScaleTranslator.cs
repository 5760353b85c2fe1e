/*
 * Translator whose conversions depend on an optical scale multiplier, either its own or one passed
 * explicitly.
 */
namespace EvsaLix.Results.Translation
{
    public interface IScaleTranslator : IResultValueTranslator
    {
        double OpticalScaleMultiplier { get; }

        double TranslateToBase(double value, double opticalScaleMultiplier);
        double Translate(double value, double opticalScaleMultiplier);
    }
}
