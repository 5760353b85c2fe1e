/*
 * Applies a manual aperture to a frame, given a collection of lines.
 */
using Fenreria.Interfaces;
using Fenreria.Interfaces.ResultEngine;

namespace M2.Interfaces
{
    public interface IManualAutoAperture
    {
        void SetManualAperture ( IFrame f, ILineCollection lines );
    }
}
