/*
 * Stages reported by ICurveEstimator.Status; Ready is the zero default.
 */
namespace M2.Interfaces.ResultEngine
{
    public enum CurveEstimatorStatus
    {
        Ready,
        CheckingFocalLength,
        CheckingFront,
        CheckingBack
    }
}
