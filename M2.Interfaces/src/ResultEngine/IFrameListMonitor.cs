using System.Collections.Generic;

namespace M2.Interfaces.ResultEngine
{
    public interface IFrameListMonitor
    {
        /// <summary>
        /// If there is some change in behavior, this function returns the Z-Loaction at which this happend. Returns Null if no change is detected.
        /// </summary>
        /// <remarks>
        /// If the change is caused by some non reapeatable behavior, some inconsistent measurements are returned
        /// until the change is detected and the detecter function can be called again.
        /// </remarks>
        /// <param name="m2Frames"></param>
        /// <returns></returns>
        ZLocation FindChange( IList<IM2Frame> m2Frames);
    }
}
