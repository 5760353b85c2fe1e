/*
 * Typed read access to calculation settings; the key's type parameter fixes the value type.
 */
namespace EvsaLix.Results
{
    public interface IReadOnlyCalculationSettings
    {
        T GetSettingValue<T>(CalculationSettingKey<T> key);

        bool TryGetSettingValue<T>(CalculationSettingKey<T> key, out T value);
    }
}
