/*
 * Converts one ResultValue into its display string.
 */
namespace EvsaLix.Results
{
    public interface IResultValueFormatter
    {
        string Format(ResultValue resultValue);
    }
}
