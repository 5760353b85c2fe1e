/*
 * Converts doubles between base and display units, with unit text and a default format.
 */
namespace EvsaLix.Results.Translation
{
    public interface IResultValueTranslator
    {
        string DefaultFormat { get; }
        string Units { get; }

        double Translate(double value);

        double TranslateToBase(double value);
    }
}
