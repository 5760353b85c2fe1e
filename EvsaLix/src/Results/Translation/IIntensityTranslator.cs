/*
 * Result value translator exposing an integer Shift for intensity values.
 */
namespace EvsaLix.Results.Translation
{
    public interface IIntensityTranslator : IResultValueTranslator
    {
        int Shift { get; }
    }
}
