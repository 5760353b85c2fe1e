/*
 * Exposes an aperture's name and a Visit entry point taking an IApertureVisitor.
 */
namespace EvsaLix.Results.Apertures
{
    public interface IAperture
    {
        ApertureName Name { get; }
        void Visit(IApertureVisitor apertureVisitor);
    }
}
