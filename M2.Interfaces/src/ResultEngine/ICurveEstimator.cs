/*
 * Runs an estimation under a TaskCanceler and exposes waist widths, waist locations and
 * divergences for each axis; Status reports the current check stage, and the analyzed widths and
 * covariances are inherited as well.
 */
using Fenreria.Interfaces;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.ResultEngine
{
    public interface ICurveEstimator : IAutoSetupFrameAnalyzer, ISupportServerChange
    {
        void DoEstimation(TaskCanceler taskCanceler);
        double WaistWidthX { get; }
        double WaistWidthY { get; }
        double WaistLocationX { get; }
        double WaistLocationY { get; }
        double DivergenceX { get; }
        double DivergenceY { get; }

        CurveEstimatorStatus Status { get; }
    }
}
