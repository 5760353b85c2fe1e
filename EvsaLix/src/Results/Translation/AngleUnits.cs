namespace EvsaLix.Results.Translation
{
    /// <summary>
    /// There is no 0 member, so the default value of this enum is not a named unit.
    /// </summary>
    public enum AngleUnits
    {
        // do not change the numbers!!!
        mrad = 1,
        deg = 2
    }
}
