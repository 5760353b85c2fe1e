namespace EvsaLix.Results.Translation
{
    /// <summary>
    /// There is no 0 member, so the default value of this enum is not a named unit.
    /// </summary>
    public enum LengthUnits : int
    {
        // do not change the numbers!!!

        Pixels = 1,
        um = 2,
        mm = 3,
        cm = 4,
        m = 5,
        inch = 6,
        mils = 7,
        nm = 8
    }
}
