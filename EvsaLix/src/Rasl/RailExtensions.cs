/*
 * Turns the three change events of an IRail into observable streams, each emitting just the
 * payload carried by the event arguments. Each method hands AsyncEventHandlerObservable a pair of
 * lambdas that attach and detach the handler on the given rail, plus a selector that extracts the
 * value.
 */
using EvsaLix.Extensions;
using System;
using System.Reactive;
using System.Reactive.Linq;

namespace EvsaLix.Rasl
{
    public static class RailExtensions
    {
        /// <summary>
        /// Emits the new RailRange taken from each RangeChanged event.
        /// </summary>
        public static IObservable<RailRange> ObserveRangeChange( this IRail railControl ) =>
            AsyncEventHandlerObservable.Create<RailRangeEventArgs, RailRange>(
                h => railControl.RangeChanged += h,
                h => railControl.RangeChanged -= h,
                args => args.Range );

        public static IObservable<RailPosition> ObservePositionChange( this IRail railControl ) =>
            AsyncEventHandlerObservable.Create<RailPositionEventArgs, RailPosition>(
                h => railControl.PositionChanged += h,
                h => railControl.PositionChanged -= h,
                args => args.Position );

        public static IObservable<RailStatus> ObserveStatusChange( this IRail railControl ) =>
            AsyncEventHandlerObservable.Create<RailStatusEventArgs, RailStatus>(
                h => railControl.StatusChanged += h,
                h => railControl.StatusChanged -= h,
                args => args.Status );
    }
}
