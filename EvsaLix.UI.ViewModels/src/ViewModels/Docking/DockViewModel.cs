/*
 * Keeps the docked workspaces, one per name, and mirrors them into a read-only list for binding.
 * Layout text also passes through this class. A host supplies get and restore delegates via
 * ConfigureLayoutPersistence, and RestoreLayout runs each layout through the optional scrubber,
 * stores the result in CurrentLayout and hands it to the restore delegate. CurrentLayout is
 * replayed when the delegates or the scrubber are set, and when a new workspace is added, so a
 * layout restored before the host is ready is applied later. When a workspace reports disposal,
 * the live layout is captured before that workspace is removed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using DynamicData;
using DynamicData.Kernel;
using EvsaLix.Extensions;
using EvsaLix.UI.Docking;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels.Docking;

public class DockViewModel : ViewModelBase
{
    private readonly object _layoutGate = new();
    private readonly SourceCache<IWorkspace, string> _workspaceCache;
    private readonly ReadOnlyObservableCollection<IWorkspace> _workspaces;
    private bool _areFloatingWindowsVisible;
    private Func<string> _getLayoutFunction;
    private IDockLayoutScrubber _layoutScrubber;
    private Action<string> _restoreLayoutAction;

    public DockViewModel()
    {
        // The cache is keyed by Name, so two workspaces with the same name cannot be held at once.
        _workspaceCache = new SourceCache<IWorkspace, string>(i => i.Name);

        _workspaceCache.Connect()
            .ObserveOnUIScheduler()
            .Bind(out _workspaces)
            .Subscribe()
            .DisposeWith(this);

        _workspaceCache.DisposeWith(this);

        AreFloatingWindowsVisible = true;

        ResetLayoutCommand = ReactiveCommand.CreateFromTask(async () => await ResetLayout().ConfigureAwait(false));
    }

    public IDockLayoutScrubber LayoutScrubber
    {
        get => _layoutScrubber;
        set
        {
            UpdateProperty(ref _layoutScrubber, value);

            RestoreCurrentLayout();
        }
    }

    public ReactiveCommand<Unit, Unit> ResetLayoutCommand { get; }

    public string CurrentLayout { get; private set; }

    public IReadOnlyList<IWorkspace> Workspaces => _workspaces;

    public bool AreFloatingWindowsVisible
    {
        get => _areFloatingWindowsVisible;
        set => UpdateProperty(ref _areFloatingWindowsVisible, value);
    }

    public T GetOrAddWorkspace<T>(T item)
        where T : class, IWorkspace
    {
        T outputItem = null;

        _workspaceCache.Edit(s =>
            {
                // An existing entry is returned as it is. If that entry is not a T, the cast gives
                // null and the ArgumentException below is thrown: for example, asking for a
                // workspace named Log of type B when one of type A is stored.
                outputItem = s.Lookup(item.Name)
                    .ValueOr(() =>
                    {
                        s.AddOrUpdate(item);
                        item.WhenDisposed()
                            .Subscribe(
                                _ =>
                                {
                                    // The live layout is captured before removal, so CurrentLayout
                                    // still covers this workspace if one with the same name is
                                    // added again later.
                                    string newLayout = _getLayoutFunction?.Invoke();

                                    if (newLayout != null)
                                    {
                                        CurrentLayout = newLayout;
                                    }

                                    RemoveWorkspace(item);
                                })
                            .DisposeWith(this);

                        // The stored layout is reapplied so that it also covers the workspace just
                        // added.
                        if (CurrentLayout != null)
                        {
                            RestoreCurrentLayout();
                        }

                        return item;
                    }) as T;
            });

        if (outputItem is null)
        {
            throw new ArgumentException(
                "An item with the specified key has already been added and does not match the type of the input item");
        }

        return outputItem;
    }

    public void RemoveWorkspace(IWorkspace item)
    {
        // This removes whatever entry holds that name, and a name that is not in the cache is
        // ignored.
        if (_workspaceCache.Lookup(item.Name) == Optional<IWorkspace>.None)
        {
            return;
        }

        _workspaceCache.RemoveKey(item.Name);
    }

    public void ConfigureLayoutPersistence(Func<string> getLayoutFunction, Action<string> restoreLayoutAction)
    {
        lock (_layoutGate)
        {
            _getLayoutFunction = getLayoutFunction;
            _restoreLayoutAction = restoreLayoutAction;
        }

        // This replays any layout that was stored before the delegates were configured.
        RestoreCurrentLayout();
    }

    public string GetLayout()
    {
        // Without a get delegate, the result is an empty string rather than null.
        if (_getLayoutFunction is null)
        {
            return string.Empty;
        }

        return _getLayoutFunction.Invoke();
    }

    public void RestoreLayout(string layout)
    {
        lock (_layoutGate)
        {
            // CurrentLayout is stored even when no restore delegate is set yet, so a later
            // ConfigureLayoutPersistence call can apply it.
            CurrentLayout = GetScrubbedLayout(layout);

            if (_restoreLayoutAction is null)
            {
                return;
            }

            _restoreLayoutAction.Invoke(CurrentLayout);
        }
    }

    private string GetScrubbedLayout(string layout)
    {
        try
        {
            // A missing scrubber, a null result or a thrown exception all fall back to the
            // unscrubbed input.
            return LayoutScrubber?.ScrubLayout(layout) ?? layout;
        }
        catch
        {
            return layout;
        }
    }

    private async Task ResetLayout()
    {
        await Task.Run(() =>
            {
                // With no restore delegate, the reset does nothing and CurrentLayout is kept.
                if (_restoreLayoutAction is null)
                {
                    return;
                }

                CurrentLayout = null;

                // Without a scrubber this passes null, which leaves CurrentLayout null and hands
                // null to the restore delegate.
                RestoreLayout(LayoutScrubber?.DefaultLayout);
            })
            .ConfigureAwait(false);
    }

    private void RestoreCurrentLayout()
    {
        // RestoreLayout writes CurrentLayout again with the scrubbed value. If the stored layout
        // was null, null is passed through.
        var layout = CurrentLayout;
        CurrentLayout = null;
        RestoreLayout(layout);
    }
}
