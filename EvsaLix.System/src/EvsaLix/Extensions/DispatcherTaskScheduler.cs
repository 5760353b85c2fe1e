using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace EvsaLix.Extensions;

/// <summary>
/// Runs tasks on a dispatcher. The default scheduler owns a background STA thread running its own
/// dispatcher, made on first use and shut down by DisposeDefaultScheduler.
/// </summary>
public sealed class DispatcherTaskScheduler : TaskScheduler
{
    private static readonly object DefaultLock = new();
    private static DispatcherTaskScheduler? _default;

    private readonly Dispatcher _dispatcher;

    private DispatcherTaskScheduler(Dispatcher dispatcher)
    {
        _dispatcher = dispatcher;
    }

    public static DispatcherTaskScheduler Default
    {
        get
        {
            lock (DefaultLock)
            {
                return _default ??= new DispatcherTaskScheduler(StartDispatcherThread());
            }
        }
    }

    public override int MaximumConcurrencyLevel => 1;

    /// <summary>
    /// Does nothing when the default scheduler was never used; the next use makes a new one.
    /// </summary>
    public static void DisposeDefaultScheduler()
    {
        lock (DefaultLock)
        {
            _default?._dispatcher.InvokeShutdown();
            _default = null;
        }
    }

    protected override IEnumerable<Task> GetScheduledTasks() => Enumerable.Empty<Task>();

    protected override void QueueTask(Task task) => _dispatcher.BeginInvoke(new Action(() => TryExecuteTask(task)));

    protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) =>
        _dispatcher.CheckAccess() && TryExecuteTask(task);

    private static Dispatcher StartDispatcherThread()
    {
        Dispatcher? dispatcher = null;
        using var started = new ManualResetEventSlim();

        var thread = new Thread(() =>
        {
            dispatcher = Dispatcher.CurrentDispatcher;
            started.Set();
            Dispatcher.Run();
        })
        {
            IsBackground = true,
            Name = nameof(DispatcherTaskScheduler)
        };

        // WPF objects need a single-threaded apartment.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        started.Wait();

        return dispatcher!;
    }
}
