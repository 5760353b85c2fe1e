/*
 * Lists apertures, statistics and results in two tiers, what is available and what is enabled.
 * Each tier is a read-only snapshot paired with IObservable streams for additions and removals, or
 * for enabling and disabling. A consumer reads a list for the current state and subscribes to the
 * matching streams to follow later changes.
 */
using EvsaLix.Results.Apertures;

namespace EvsaLix.Results
{
    public interface IFilteredResultsListing
    {
        IReadOnlyList<ApertureName> AvailableApertures { get; }
        /// <summary>
        /// Each stream pushes only the single ApertureName affected, not the whole list.
        /// </summary>
        IObservable<ApertureName> ApertureAdded { get; }
        IObservable<ApertureName> ApertureRemoved { get; }

        IReadOnlyList<ApertureName> EnabledApertures { get; }
        IObservable<ApertureName> ApertureEnabled { get; }
        IObservable<ApertureName> ApertureDisabled { get; }

        IReadOnlyList<StatisticIdentifier> AvailableStatistics { get; }
        IObservable<StatisticIdentifier> StatisticAdded { get; }
        IObservable<StatisticIdentifier> StatisticRemoved { get; }

        IReadOnlyList<StatisticIdentifier> EnabledStatistics { get; }
        IObservable<StatisticIdentifier> StatisticEnabled { get; }
        IObservable<StatisticIdentifier> StatisticDisabled { get; }

        IReadOnlyList<ResultIdentifier> AvailableResults { get; }
        IObservable<ResultIdentifier> ResultAdded { get; }
        IObservable<ResultIdentifier> ResultRemoved { get; }

        IReadOnlyList<ResultIdentifier> EnabledResults { get; }
        IObservable<ResultIdentifier> ResultEnabled { get; }
        IObservable<ResultIdentifier> ResultDisabled { get; }
    }
}
