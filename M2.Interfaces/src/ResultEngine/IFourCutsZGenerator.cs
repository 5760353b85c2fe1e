/*
 * A persistent Z generator with three settable nullable Z positions, read-only X and Y waist
 * locations, and lookup by ZLocationNames.
 */
using EvsaLix.Configuration;

namespace M2.Interfaces.ResultEngine
{
    public interface IFourCutsZGenerator : IZGenerator, IPersistent
    {
        double? Z1 { get; set; }
        double? Z2 { get; set; }
        double? Z3 { get; set; }

        double? XWaistLocation { get; }
        double? YWaistLocation { get; }
        double? GetZLocation(ZLocationNames zName);
    }
}
