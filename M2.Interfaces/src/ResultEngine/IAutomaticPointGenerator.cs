/*
 * Generates points under a TaskCanceler and returns a RunMethods value; Status reports the current
 * stage, and the widths and covariances come from IAutoSetupFrameAnalyzer.
 */
using Fenreria.Interfaces;
using Fenreria.TreePattern.Interfaces;
using M2.Interfaces.Run;

namespace M2.Interfaces.ResultEngine
{
    public interface IAutomaticPointGenerator : IAutoSetupFrameAnalyzer, ISupportServerChange
    {
        RunMethods GeneratePoints (TaskCanceler taskCanceler);
        AutomaticPointStatus Status { get; }
        int DistributorTotalPointCount { get; set; }
    }
}
