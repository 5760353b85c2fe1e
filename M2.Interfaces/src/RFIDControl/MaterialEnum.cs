/*
 * Lists the materials that ILensSettings.Material can hold.
 */
namespace M2.Interfaces.RFIDControl
{
    public enum MaterialEnum
    {
        GLAS,
        UVFS,
        NK5,
        BK7,
        N_BK7,
        Fused_Silica,
        Calcium_Fluoride
    }
}
