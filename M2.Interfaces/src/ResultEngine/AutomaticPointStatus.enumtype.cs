/*
 * Stages reported by IAutomaticPointGenerator.Status; Ready is the zero default.
 */
namespace M2.Interfaces.ResultEngine
{
    public enum AutomaticPointStatus
    {
        Ready,
        EstimatingCurve,
        FindingAdditionalPoints,
        FittingCurve,
        FindingRange
    }
}
