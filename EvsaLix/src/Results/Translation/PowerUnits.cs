namespace EvsaLix.Results.Translation
{
    /// <summary>
    /// The numbers do not follow magnitude order, since mW is 3 and uW is 4.
    /// </summary>
    public enum PowerUnits
    {
        // do not change the numbers!!!

        pW = 1,
        nW = 2,
        mW = 3,
        uW = 4,
        W = 5,
        kW = 6,
        MW = 7,
    }
}
