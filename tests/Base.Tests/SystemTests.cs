using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using EvsaLix.UI;
using Xunit;

namespace Base.Tests
{
    public class SystemTests
    {
        // TableController and AppSettings hand their subscriptions to DisposableBase; when the
        // host stops they are disposed once, and one handed over afterwards is refused.
        [Fact]
        public void DisposingRunsAttachedCleanupOnceAndRefusesLaterOnes()
        {
            var owner = new DisposableBase();
            var cleanup = new Counter().DisposeWith(owner);
            int disposedEvents = 0;
            owner.Disposed += (_, __) => disposedEvents++;

            owner.Dispose();
            owner.Dispose();

            Assert.Equal((1, 1), (cleanup.Count, disposedEvents));
            Assert.Throws<ObjectDisposedException>(() => new Counter().DisposeWith(owner));
        }

        // ConnectionBackgroundRunner's table watch is started and forgotten: its fault reaches
        // the error handler (where Forget() observes it), a task that ran to completion does not.
        [Fact]
        public void AForgottenTaskHandsOnlyItsFaultToTheHandler()
        {
            var handled = new ConcurrentQueue<Task>();
            var faulted = Task.Run(() => throw new InvalidOperationException());
            var completed = Task.Run(() => { });

            faulted.Forget(handled.Enqueue);
            completed.Forget(handled.Enqueue);

            Assert.True(SpinWait.SpinUntil(() => !handled.IsEmpty, 5000));
            completed.Wait();
            Thread.Sleep(100);
            Assert.Equal(new[] { faulted }, handled);
        }

        // The shell's close progress shows SPResource strings, read without WPF from the .resx
        // embedded in EvsaLix.UI.Resources under the name the designer class asks for.
        [Fact]
        public void ShellStringsComeFromTheEmbeddedResources()
        {
            Assert.Equal("Closing...", SPResource.Closing);
            Assert.False(string.IsNullOrEmpty(SPResource.Cancelling));
        }

        // MoveTo with overwrite sets the old destination aside, so a move that fails (here: no
        // source) leaves it in place.
        [Fact]
        public void AFailedMoveKeepsTheFileItWouldHaveReplaced()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var destination = Path.Combine(folder, "kept.txt");
                File.WriteAllText(destination, "kept");

                Assert.ThrowsAny<IOException>(() => new FilePath(Path.Combine(folder, "missing.txt")).MoveTo(destination, FileOverwriteChoice.Overwrite));
                Assert.Equal("kept", File.ReadAllText(destination));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void EqualDirectoryPathsHashAlike()
        {
            var paths = new HashSet<DirectoryPath> { new DirectoryPath("data/run"), new DirectoryPath("Data/Run") };

            Assert.Single(paths);
        }

        [Fact]
        public void ATopLevelRelativeDirectoryHasNoParent()
        {
            Assert.Null(new DirectoryPath("data").Parent);
        }

        // A Reset (Clear) carries no old items; the cleared ones still get onRemove.
        [Fact]
        public void ClearingATrackedCollectionRemovesEveryClearedItem()
        {
            var items = new ObservableCollection<int> { 1, 2 };
            var removed = new List<int>();
            using (items.ForEveryItem(null, removed.Add))
                items.Clear();

            Assert.Equal(new[] { 1, 2 }, removed);
        }

        [Fact]
        public void AwaitWithTimeoutRethrowsTheTasksFault()
        {
            var faulted = Task.FromException(new InvalidOperationException());

            Assert.Throws<InvalidOperationException>(() => faulted.AwaitWithTimeout(TimeSpan.FromSeconds(5)).GetAwaiter().GetResult());
        }

        [Fact]
        public void ValueTaskResultsKeepTheInputOrder()
        {
            var pending = new TaskCompletionSource<int>();
            var results = new[] { new ValueTask<int>(pending.Task), new ValueTask<int>(2) }.WhenAll();
            pending.SetResult(1);

            Assert.Equal(new[] { 1, 2 }, results.AsTask().Result);
        }

        private sealed class Counter : IDisposable
        {
            public int Count { get; private set; }

            public void Dispose() => Count++;
        }
    }
}
