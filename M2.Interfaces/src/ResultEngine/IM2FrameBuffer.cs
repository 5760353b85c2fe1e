/*
 * Frame buffer that tracks the current Z location, dispatches a given location, and can be
 * cleared.
 */
using Fenreria.Interfaces.DataSource;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.ResultEngine
{
    public interface IM2FrameBuffer: ISupportServerChange, IFrameBuffer
    {
        ZLocation CurrentZLocation { get; }

        void DispatchLocation(ZLocation location);
        void Clear();
    }
}
