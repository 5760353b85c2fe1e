namespace EvsaLix.Results.Translation
{
    /// <summary>
    /// NONE means no prefix is applied to the unit.
    /// </summary>
    public enum EnergyUnitQuantifier
    {
        // do not change the numbers!!!

        NONE = 0,
        MEGA = 1,
        KILO = 2, 
        MILLI = 3,
        MICRO = 4,
        NANO = 5,
        PICO = 6
    }
}
