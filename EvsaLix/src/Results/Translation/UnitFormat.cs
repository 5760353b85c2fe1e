/*
 * Whether unit text is shown as a full term or an abbreviation.
 */
namespace EvsaLix.Results.Translation
{
    public enum UnitFormat
    {
        Term = 0,
        Abbreviation = 1,
    }
}
