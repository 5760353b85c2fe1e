/*
 * Gets and sets the current beam width basis asynchronously, with an async change event.
 */
namespace EvsaLix.Results.BeamWidthBasis
{
    public interface IBeamWidthBasisControl
    {
        Task SetBeamWidthBasis(IBeamWidthBasis beamWidthBasis);
        Task<IBeamWidthBasis> GetBeamWidthBasis();

        event AsyncEventHandler<BeamWidthBasisEventArgs> BeamWidthBasisChanged;
    }
}
