/*
 * Fits a caustic to a run of frames. Settings such as CalculateDivergence, FocalLength, StepSize
 * and the FourCuts values are properties, and CalculateCausticFit takes the frame list; results
 * are read back as nullable per-axis values plus axis-free Asymmetry and Astigmatism, and
 * WfCalculated is a flag that sits beside WfX and WfY.
 */
using System.Collections.Generic;

namespace M2.Interfaces.ResultEngine
{
    public interface ICurveFitter
    {
        void CalculateCausticFit(IList<IM2Frame> run);
        bool CalculateDivergence { get; set; }
        double FocalLength { get; set; }
        double StepSize { get; set; }
        bool FourCuts { get; set; }
        double FourCutsZoX { get; set; }
        double FourCutsZoY { get; set; }

        /// <summary>
        /// Results are nullable, so a value that is absent can be told apart from zero.
        /// </summary>
        bool WfCalculated { get; }
        double? WfX { get; }
        double? WfY { get; }
        double? Wx { get; }
        double? Wy { get; }

        double? ThetaX { get; }
        double? ThetaY { get; }
        double? ZoX { get; }
        double? ZoY { get; }
        double? RayleighX { get; }
        double? RayleighY { get; }
        double? Asymmetry { get; }
        double? Astigmatism { get; }

        /// <summary>
        /// Wigner Estimate procedure.
        /// </summary>
        /// <param name="matrices"></param>
        /// <returns>null if could not compute and estimate.</returns>
        double? EstimateWithWigner ( IList<ICovMatrix> matrices );
    }
}
