/*
 * Tests of the shared UI library: parsing the arguments of a crash restart, the order and error
 * handling of shutdown broadcasts, sending a critical request to its host, state that reaches a
 * stream taken before loading, and a recent-files list kept in settings. Handler records every
 * call in one shared list and can cancel or throw. StoredFiles reports every path as existing, and
 * Request and Host give the dispatcher a request type and a host that records what it shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive.Linq;
using System.Threading.Tasks;
using EvsaLix.Configuration;
using EvsaLix.Diagnostics;
using EvsaLix.UI;
using EvsaLix.UI.Configuration;
using EvsaLix.UI.Requests;
using EvsaLix.UI.UserInput;
using Xunit;

public class UITests
{
    [Fact]
    public void RestartArgumentsAskForRecovery()
    {
        // The crash handler registers a restart with "--recover"; the restarted process reads it.
        var args = ApplicationArguments.FromArgs<ApplicationArguments>(new[] { "MotionUtility.exe", "--recover", "scan.dat" });

        Assert.True(args.RecoverFromCrash);
        Assert.Equal("scan.dat", args.File);
    }

    [Fact]
    public async Task ShutdownReachesEveryHandlerInOrderAndFirstCancelStopsTheRequest()
    {
        var calls = new List<string>();
        var broadcaster = new ShutdownBroadcaster(EmptyAppLogger.Default);
        broadcaster.AddShutdownHandler(new Handler("failing", calls, cancel: true, fail: true));
        broadcaster.AddShutdownHandler(new Handler("cancelling", calls, cancel: true));
        broadcaster.AddShutdownHandler(new Handler("last", calls, cancel: false));

        await broadcaster.NotifyOfShutdown(ShutdownCause.User, new ApplicationArguments());
        var request = await broadcaster.RequestShutdown(ShutdownCause.User, new ApplicationArguments());

        // Every handler is notified in order of registration, even after the first throws; the
        // request then asks them in turn, goes on past the one that throws, and stops at the first
        // true answer, so "last?" is never asked.
        Assert.Equal(new[] { "failing", "cancelling", "last", "failing?", "cancelling?" }, calls);
        Assert.True(request.CancellationRequested);
    }

    [Fact]
    public void CriticalRequestIsShown()
    {
        // Message boxes and error alerts are sent as Critical; the dispatcher queues by priority.
        var host = new Host();
        using var dispatcher = new UIRequestDispatcher<Request>(host);
        var request = new Request();

        // The assertion right after needs the Critical request to be shown without any further
        // step.
        request.Send();

        Assert.Same(request, host.Shown);
    }

    [Fact]
    public void StateLoadedAfterTheLoadStreamIsTakenReachesItsSubscribers()
    {
        // StateSubscription takes the stream when it is built, before any state is loaded.
        var broadcaster = new StateBroadcaster();
        // The stream is taken before any state exists.
        var load = broadcaster.LoadStateForKey("Setup");
        var state = new PersistentStateDictionary();
        broadcaster.LoadState(state);

        // Wait blocks until the first value arrives on the stream taken earlier.
        Assert.Same(state, load.FirstAsync().Wait().State);
    }

    [Fact]
    public void RecentFilesClearedElsewhereStayCleared()
    {
        var settings = new InMemoryAppSettings();
        using var selector = new PersisterSelector(settings, new StateBroadcaster());
        using var recent = new RecentFileList(selector, SettingPath.Root, "Recent");
        recent.Promote("a.dat");
        recent.Promote("b.dat");

        // An empty list written straight into settings, as another part of the program might write
        // it, must also empty the list that RecentFileList holds.
        settings.SetValue<IList<string>>(SettingPath.Root, "Recent", new List<string>());

        Assert.Empty(recent.RecentFiles);
        Assert.Empty(settings.GetValue<IList<string>>(SettingPath.Root, "Recent"));
    }

    [Fact]
    public void RecentFilesAreCheckedOnTheFileSystemAskedFor()
    {
        using var selector = new PersisterSelector(new InMemoryAppSettings(), new StateBroadcaster());
        var recent = new RecentFileTrackerBuilder(new StoredFiles(), selector)
            .Build(FileSystemType.IsolatedUserApplication, SettingPath.Root, "Recent");
        // The entry counts as available because StoredFiles reports that every path exists.
        recent.Promote("only-in-store.dat");

        Assert.Equal("only-in-store.dat", recent.GetNextAvailableFile());
    }

    private sealed class Handler(string name, List<string> calls, bool cancel, bool fail = false) : IShutdownHandler
    {
        public Task HandleShutdown(ShutdownNotification notification)
        {
            calls.Add(name);
            // When failing, it throws at once instead of returning a faulted task.
            return fail ? throw new InvalidOperationException() : Task.CompletedTask;
        }

        public Task<bool> ShouldCancelShutdown(ShutdownNotification request)
        {
            calls.Add(name + "?");
            return fail ? throw new InvalidOperationException() : Task.FromResult(cancel);
        }
    }

    private sealed class StoredFiles : IFile, IFileSystemFactory
    {
        public bool Exists(string path) => true;
        public string ReadAllText(string path) => "";
        public void WriteAllText(string path, string contents) { }
        /// <summary>
        /// Gives the same file system over this object whatever type is asked for.
        /// </summary>
        public IFileSystem GetFileSystem(FileSystemType fileSystemType) => new FileSystem(this, null, null);
    }

    private sealed class Request() : UIRequest(UserInputPriority.Critical, "Test");

    private sealed class Host : IUIRequestHost<Request>
    {
        public Request Shown { get; private set; }
        public string Name => "Test";
        public bool IsVisible { get; set; }
        public IObservable<bool> VisibleChange => Observable.Never<bool>();
        public void Close() { }
        /// <summary>
        /// Keeps the shown request for the test to compare.
        /// </summary>
        public void Show(Request request) => Shown = request;
    }
}
