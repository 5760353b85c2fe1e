/*
 * Names the three Z positions, Z1 to Z3, that IFourCutsZGenerator exposes.
 */
namespace M2.Interfaces.ResultEngine
{
    public enum FourCutsZStateNames
    {
        Z1,
        Z2,
        Z3
    }
}
