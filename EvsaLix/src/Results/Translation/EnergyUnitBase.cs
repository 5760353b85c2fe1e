/*
 * Base unit for energy-type results: none, joules or watts, numbered 0 to 2.
 */
namespace EvsaLix.Results.Translation
{
    public enum EnergyUnitBase
    {
        NONE = 0,
        JOULES = 1,
        WATTS = 2
    }
}
