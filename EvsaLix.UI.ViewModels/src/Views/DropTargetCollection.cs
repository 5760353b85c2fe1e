using System.Collections;
using GongSolutions.Wpf.DragDrop;

namespace EvsaLix.UI.Views;

/// <summary>
/// Routes drag-and-drop events to the first registered handler that accepts the drop, so handler
/// order decides priority when several could handle the same drop.
/// </summary>
public class DropTargetCollection : IList<IDropHandler>, IDropTarget
{
    readonly List<IDropHandler> _handlers = new();

    public void DragOver(IDropInfo dropInfo)
    {
        // Handlers are asked in list order; Insert can place a handler ahead of earlier ones.
        var handler = _handlers.FirstOrDefault(h => h.CanHandleDrop(dropInfo));
        if (handler is not null)
        {
            handler.DragOver(dropInfo);
            return;
        }

        // As there is no registered handler to handle the drop, we check if the
        // drag source is one of our windows. This is the case when a window is
        // dragged into another window to dock itself into its layout.
        if (dropInfo.DragInfo?.VisualSource is not null) dropInfo.NotHandled = true;

        // For all other drag sources, we leave everything untouched and pass
        // that responsibility to the default WPF-DragDrop handling.
    }

    public void Drop(IDropInfo dropInfo)
    {
        // The handler is chosen again on drop rather than reused from DragOver, so a handler whose
        // CanHandleDrop result changes in between is not the one used.
        var handler = _handlers.FirstOrDefault(h => h.CanHandleDrop(dropInfo));
        if (handler is not null)
        {
            handler.Drop(dropInfo);
            return;
        }

        // As there is no registered handler to handle the drop, we check if the
        // drag source is one of our windows. This is the case when a window is
        // dragged into another window to dock itself into its layout.
        if (dropInfo.DragInfo?.VisualSource is not null) dropInfo.NotHandled = true;

        // For all other drag sources, we leave everything untouched and pass
        // that responsibility to the default WPF-DragDrop handling.
    }

    #region IList-like implementation

    public IEnumerator<IDropHandler> GetEnumerator()
    {
        return _handlers.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Duplicates are ignored, so adding the same handler twice keeps a single entry at its first
    /// position.
    /// </summary>
    public void Add(IDropHandler item)
    {
        if (!_handlers.Contains(item))
        {
            _handlers.Add(item);
        }
    }

    public void Clear()
    {
        _handlers.Clear();
    }

    public bool Contains(IDropHandler item)
    {
        return _handlers.Contains(item);
    }

    public void CopyTo(IDropHandler[] array, int arrayIndex)
    {
        _handlers.CopyTo(array, arrayIndex);
    }

    public bool Remove(IDropHandler item)
    {
        // Returns false when the handler is not registered.
        return _handlers.Contains(item) && _handlers.Remove(item);
    }

    public int Count => _handlers.Count;

    public bool IsReadOnly => false;

    public int IndexOf(IDropHandler item)
    {
        return _handlers.IndexOf(item);
    }

    /// <summary>
    /// Insert and the indexer setter do not check for duplicates the way Add does.
    /// </summary>
    public void Insert(int index, IDropHandler item)
    {
        _handlers.Insert(index, item);
    }

    public void RemoveAt(int index)
    {
        _handlers.RemoveAt(index);
    }

    public IDropHandler this[int index]
    {
        get => _handlers[index];
        set => _handlers[index] = value;
    }

    #endregion
}
