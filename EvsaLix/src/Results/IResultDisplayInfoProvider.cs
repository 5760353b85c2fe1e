/*
 * Supplies display information for apertures, result groups, results within an aperture, and
 * statistics, each returned as a ValueTask, which may complete synchronously.
 */
using EvsaLix.UI.Results;
using EvsaLix.Results.Apertures;

namespace EvsaLix.Results
{
    public interface IResultDisplayInfoProvider
    {
        ValueTask<ApertureDisplayInfo> GetApertureDisplayInfo(ApertureName apertureName);
        ValueTask<ResultGroupDisplayInfo> GetGroupDisplayInfo(ResultIdentifier resultIdentifier);
        ValueTask<ResultDisplayInfo> GetResultDisplayInfo(ResultIdentifier resultIdentifier, ApertureName apertureName);
        ValueTask<StatisticDisplayInfo> GetStatisticDisplayInfo(StatisticIdentifier statisticIdentifier);
    }
}
