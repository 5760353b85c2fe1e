/*
 * Asynchronous registry of apertures keyed by ApertureName, used to list, add, remove and fetch
 * them, with async events for additions and removals.
 */
namespace EvsaLix.Results.Apertures
{
    public interface IApertureControl
    {
        Task<IReadOnlyList<ApertureName>> GetAperturesList();
        Task AddAperture(IAperture aperture);
        Task RemoveAperture(ApertureName apertureName);
        Task<IAperture> GetAperture(ApertureName apertureName);
        event AsyncEventHandler<ApertureEventArgs> ApertureAdded;
        event AsyncEventHandler<ApertureEventArgs> ApertureRemoved;
    }
}
