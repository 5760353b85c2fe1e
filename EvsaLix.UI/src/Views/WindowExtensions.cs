using System;
using System.Reactive;
using System.Reactive.Linq;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Extensions defined for <see cref="IShell"/>
    /// </summary>
    public static class WindowExtensions
    {
        /// <summary>
        /// Observes when the shell is ready for input.
        /// </summary>
        /// <param name="shell">The shell being observed.</param>
        /// <returns>An observable of <see cref="Unit"/> elements.</returns>
        public static IObservable<Unit> ObserveReadyForInput(this IShell shell)
        {
            // StartWith emits the current state first so a subscriber attached after the shell
            // became ready still receives one notification; any later ReadyForInput event is
            // mapped to Ready and also passes.
            return Observable.FromEventPattern(h => shell.ReadyForInput += h, h => shell.ReadyForInput -= h)
                .Select(_ => ShellState.Ready)
                .StartWith(shell.ShellState)
                .Where(s => s == ShellState.Ready)
                .Select(_ => new Unit());
        }

        /// <summary>
        /// Observes when the shell is ready for in-memory data load.
        /// </summary>
        /// <param name="shell">The shell being observed.</param>
        /// <returns>An observable of <see cref="Unit"/> elements.</returns>
        public static IObservable<Unit> ObserveReadyForLoad(this IShell shell)
        {
            // Building or Ready both count, so once the shell has passed the load point a late
            // subscriber is notified immediately; each ReadyForLoad event produces one more Unit.
            return Observable.FromEventPattern(h => shell.ReadyForLoad += h, h => shell.ReadyForLoad -= h)
                .Select(_ => ShellState.Building)
                .StartWith(shell.ShellState)
                .Where(s => s == ShellState.Building || s == ShellState.Ready)
                .Select(_ => new Unit());
        }
    }
}
