using Fenreria.TreePattern.Interfaces;

namespace Fenreria.Interfaces.ResultEngine
{
    /// <summary>
    /// Statistics kept over the runs of a measurement.
    /// </summary>
    public interface IMasterStatistic
    {
    }

    public interface IMasterStatisticChange : IServerChange, IUniqueKey
    {
    }
}
