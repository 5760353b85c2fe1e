/*
 * Enumerable collection of result values that also lists its apertures, results and statistics and
 * accepts single or bulk adds. TryGetValue looks a value up by identifier and returns it as the
 * requested IResultValue type.
 */
using System.Collections;
using EvsaLix.Results.Apertures;

namespace EvsaLix.Results
{
    public interface IResultValueCollection : IEnumerable<IResultValue>
    {
        int Count { get; }
        IReadOnlyList<ApertureName> Apertures { get; }

        IReadOnlyList<ResultIdentifier> Results { get; }

        IReadOnlyList<StatisticIdentifier> Statistics { get; }

        bool TryGetValue<T>(ResultValueIdentifier key, out T value) where T : IResultValue;

        void Add(IResultValue resultValue);

        void AddRange(IEnumerable<IResultValue> resultValues);
        void AddRange(params IResultValue[] resultValues);
    }
}
