/*
 * Holds a settable pro mode flag and four settable double values for a simulator, and supports
 * change notifications for them.
 */
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.DataSource
{
    public interface ISimulatorCalibration : ISupportServerChange
    {
        bool IsProMode { get; set; }
        double Fx { get; set; }
        double Fy { get; set; }

        double ODx { get; set; }
        double ODy { get; set; }
    }
}
