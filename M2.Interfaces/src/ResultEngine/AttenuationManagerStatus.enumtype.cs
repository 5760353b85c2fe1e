/*
 * UNKNOWN comes first, so it is the zero default of an unset field; the only other value is GOOD.
 */
namespace M2.Interfaces.ResultEngine
{
    public enum AttenuationManagerStatus
    {
        UNKNOWN,
        GOOD
    }
}
