/*
 * Error kinds carried in AutoSetupException.Error when auto setup fails fatally.
 */
namespace M2.Interfaces.ResultEngine
{
    public enum AutoSetupError
    {
        EFLOffTheRail,
        EFLAlignment,
        EFLAttenuation,
        EFLLensing,
        NoConvergDiverge,
        NoSpace
    }
}
