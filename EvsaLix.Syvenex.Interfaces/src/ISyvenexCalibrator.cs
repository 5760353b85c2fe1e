/*
 * Declares one awaitable calibration step that callers can cancel through a token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace EvsaLix.Syvenex.Interfaces
{
    public interface ISyvenexCalibrator
    {
        Task Calibrate(CancellationToken token);
    }
}
