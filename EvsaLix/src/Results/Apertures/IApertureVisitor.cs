/*
 * Declares one Accept overload per aperture kind: one-dimensional, one-dimensional auto, and full.
 */
namespace EvsaLix.Results.Apertures
{
    public interface IApertureVisitor
    {
        void Accept(OneDimensionalAperture oneDimensionalAperture);
        void Accept(OneDimensionalAutoAperture oneDimensionalAutoAperture);
        void Accept(FullAperture fullAperture);
    }
}
