/*
 * Exposes the analyzed frame widths and the covariance matrices as lists.
 */
using System.Collections.Generic;

namespace M2.Interfaces.ResultEngine
{
    public interface IAutoSetupFrameAnalyzer
    {
        List<IM2Frame> AnalyzedM2Widths { get; }
        List<ICovMatrix> Covariances { get; }
    }
}
