/*
 * Exposes a single read-only flag that says whether an ultracal is needed.
 */
namespace M2.Interfaces
{
    public interface IUltracalCheck
    {
        bool NeedToUltracal
        {
            get;
        }
    }
}
