/*
 * Lists the values that ILensSettings.WavelengthRange can take.
 */
namespace M2.Interfaces.RFIDControl
{
    public enum WavelengthRangeEnum
    {
        VIS,
        NIR,
        UV,
        TEL
    }
}
