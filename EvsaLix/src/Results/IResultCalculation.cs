/*
 * A disposable calculation fed scan line data that writes values for one aperture into a result
 * collection; IsUpToDate and Invalidate track staleness.
 */
using EvsaLix.Profiling;
using EvsaLix.Results.Apertures;

namespace EvsaLix.Results
{
    public interface IResultCalculation : IDisposable
    {
        bool IsUpToDate { get; }
        void ReceiveData(IScanLineCollection data);
        void Calculate(ApertureName apertureName, IResultValueCollection resultValues, IReadOnlyCalculationSettings calculationSettings);
        void Invalidate();
    }
}
