using System;
using System.Collections.Generic;
using System.Linq;

namespace EvsaLix;

/// <summary>
/// Splits one progress handler into equal shares: each Split adds a share, and the handler is told
/// the mean of the shares whenever one of them changes (a share counts 0 until it reports).
/// After Dispose, changes are no longer passed on.
/// </summary>
public sealed class ProgressSplitter : IDisposable
{
    private readonly object _lock = new object();
    private readonly IProgressChangeHandler _progressChangeHandler;
    private readonly List<Share> _shares = new List<Share>();
    private bool _disposed;

    public ProgressSplitter(IProgressChangeHandler progressChangeHandler)
    {
        _progressChangeHandler = progressChangeHandler ?? throw new ArgumentNullException(nameof(progressChangeHandler));
    }

    public IProgressChangeHandler Split()
    {
        var share = new Share(this);
        lock (_lock)
        {
            _shares.Add(share);
        }

        return share;
    }

    public void Dispose()
    {
        lock (_lock)
        {
            _disposed = true;
        }
    }

    private void Update()
    {
        Progress progress;
        lock (_lock)
        {
            if (_disposed)
            {
                return;
            }

            progress = Progress.FromNormalizedPercentage(_shares.Average(s => s.Progress.IsEmpty() ? 0d : s.Progress.NormalizedPercentage));
        }

        _progressChangeHandler.HandleProgressChange(progress);
    }

    private sealed class Share : IProgressChangeHandler
    {
        private readonly ProgressSplitter _owner;

        public Share(ProgressSplitter owner) => _owner = owner;

        public Progress Progress { get; private set; } = Progress.Empty;

        public void HandleProgressChange(Progress progress)
        {
            Progress = progress;
            _owner.Update();
        }
    }
}
