/*
 * Pass/fail outcome; PASSED is zero and the others follow as 1 to 3.
 */
namespace EvsaLix.Results
{
    public enum PassFail
    {
        PASSED = 0,
        FAILED,
        NOT_ENABLED,
        INCONCLUSIVE,
    }
}
