/*
 * Adapts a list of background runners to the generic host's start and stop lifecycle. Runners are
 * grouped by their Sequence value. On start, groups run in ascending order and each group is
 * awaited before the next, with up to four of its runners started concurrently; stop walks the
 * groups in descending order the same way. Each runner gets its own progress context from the
 * shared start-progress source. Start failures are logged and rethrown, while stop failures are
 * only logged, so the stop task does not fault.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using EvsaLix.Diagnostics;
using EvsaLix.Extensions;
using System;
using System.Linq;
using System.Collections.Generic;

namespace EvsaLix.Composition;

public sealed class BackgroundRunnerHostedServiceAdapter : IHostedService
{
    private readonly IAppLogger _appLogger;
    private readonly IHostStartProgress _hostStartProgress;
    private readonly IReadOnlyList<IBackgroundRunner> _runners;

    public BackgroundRunnerHostedServiceAdapter(
        IHostStartProgress hostStartProgress,
        IAppLogger appLogger,
        IReadOnlyList<IBackgroundRunner> runners
    )
    {
        _hostStartProgress = hostStartProgress ?? throw new ArgumentNullException(nameof(hostStartProgress));
        _appLogger         = appLogger         ?? throw new ArgumentNullException(nameof(appLogger));
        _runners           = runners           ?? throw new ArgumentNullException(nameof(runners));
    }
    
    /// <summary>
    /// If cancellation is already requested, no runner is started and no progress context is
    /// created.
    /// </summary>
    async Task IHostedService.StartAsync(CancellationToken cancellationToken)
    {
        if( cancellationToken.IsCancellationRequested )
        {
            return;
        }
        
        // Every runner's progress context is obtained while grouping, before the first group
        // starts. Sorting by key makes lower Sequence values start first.
        var groupedBySequence = _runners
            .GroupBy( r => r.Sequence, r => (Runner: r, ProgressContext: _hostStartProgress.GetProgressContext()) )
            .OrderBy( g => g.Key )
            .ToList()
        ;
        
        foreach( var sequence in groupedBySequence )
        {
            // Cancellation is checked only between groups; a group already started is not
            // interrupted here, though each runner receives the token.
            if( cancellationToken.IsCancellationRequested )
            {
                return;
            }
            
            // Example: runners with Sequence 0, 0 and 1 start the two 0-runners concurrently, and
            // the 1-runner starts only after both have completed.
            await sequence.ParallelForEachAsync(
                tuple => StartRunner( tuple.Runner, tuple.ProgressContext, cancellationToken ),
                maxDoP: 4
            ).ConfigureAwait( continueOnCapturedContext: false );
        }
    }

    /// <summary>
    /// Stop does not check the token up front, and it reverses the order, so the groups that
    /// started last are stopped first.
    /// </summary>
    async Task IHostedService.StopAsync(CancellationToken cancellationToken)
    {
        _appLogger.Verbose( "Stopping service {ServiceType}", GetType() );

        var groupedBySequence = _runners
            .GroupBy( r => r.Sequence )
            .OrderByDescending( g => g.Key )
        ;
        
        foreach( var sequence in groupedBySequence )
        {
            await sequence.ParallelForEachAsync( 
                runner => StopRunner( runner, cancellationToken ),
                maxDoP: 4
            ).ConfigureAwait( continueOnCapturedContext: false );
        }
    }

    private async Task StartRunner(
        IBackgroundRunner runner,
        IProgressContext progressContext,
        CancellationToken cancellationToken
    )
    {
        var runnerName = runner.GetType().Name;

        try
        {
            CompositionEventSource.Log.BackgroundRunnerStartBegin( runnerName );

            _appLogger.Verbose( "Starting background runner {@BackgroundRunner}", runner );

            await runner.StartAsync( progressContext, cancellationToken ).ConfigureAwait( continueOnCapturedContext: false );

            // A context that reported no progress is disposed here; one that reported progress is
            // left undisposed by this method.
            if( progressContext.Progress.IsEmpty() )
            {
                progressContext.Dispose();
            }

            _appLogger.Verbose( "Background runner start complete {@BackgroundRunner}", runner );
        }
        catch( Exception ex )
        {
            _appLogger.Error( ex, "Starting background runner {@BackgroundRunner} failed", runner ); //log and rethrow
            throw;
        }
        finally
        {
            // The End event is written in finally, so every Begin event gets a matching End even
            // when the start throws.
            CompositionEventSource.Log.BackgroundRunnerStartEnd( runnerName );
        }
    }

    private async Task StopRunner(
        IBackgroundRunner runner,
        CancellationToken cancellationToken
    )
    {
        // The type is captured before stopping, so the failure log can name the runner.
        var runnerType = runner.GetType();
        
        _appLogger.Verbose( "Stopping background runner {Type}", runnerType );

        try
        {
            await runner.StopAsync( cancellationToken ).ConfigureAwait( continueOnCapturedContext: false );
        }
        catch( Exception ex )
        {
            _appLogger.Error( ex, "Stopping background runner {Type} failed", runnerType ); //log but do not throw
        }
    }
}
