/*
 * Decorates another IDockController and passes nearly every call straight through to it; only
 * Close and Restore add behaviour, and only for SmartLayoutPanel items. Close records whether the
 * panel had a dock situation before closing, and resets it afterwards if it had none. Restore
 * first asks the panel to make its dock situation desirable, then tries the wrapped Restore. If
 * that fails, throws, or leaves the item without a parent, Restore resets the situation and
 * retries once. The class holds no state of its own beyond the wrapped controller.
 */
using DevExpress.Xpf.Docking;
using System;
using System.Windows;
using System.Windows.Controls;
using LayoutType = DevExpress.Xpf.Layout.Core.DockType;

namespace EvsaLix.UI.Shell.Dock;

public sealed class SmartDockController : IDockController
{
    private readonly IDockController _dockController;

    public SmartDockController(IDockController dockController)
    {
        // A null inner controller is rejected here, so every forwarding member can use
        // _dockController without a check.
        this._dockController = dockController ?? throw new ArgumentNullException(nameof(dockController));
    }

    /// <summary>
    /// Goes through the wrapped controller's IActiveItemOwner interface; the cast throws
    /// InvalidCastException if the controller does not implement it, as do the other
    /// IActiveItemOwner members below.
    /// </summary>
    public void Activate(BaseLayoutItem item)
    {
        ((IActiveItemOwner)this._dockController).Activate(item);
    }

    public void Activate(BaseLayoutItem item, bool setFocus)
    {
        ((IActiveItemOwner)this._dockController).Activate(item, setFocus);
    }

    public DockLayoutManager Container
    {
        get { return ((IActiveItemOwner)this._dockController).Container; }
    }

    public BaseLayoutItem ActiveItem
    {
        get { return ((IActiveItemOwner)this._dockController).ActiveItem; }
        set { ((IActiveItemOwner)this._dockController).ActiveItem = value; }
    }

    /// <summary>
    /// Disposes the wrapped controller, so this wrapper owns its lifetime.
    /// </summary>
    public void Dispose()
    {
        ((IDisposable)this._dockController).Dispose();
    }

    public FloatGroup Float(BaseLayoutItem item)
    {
        return this._dockController.Float(item);
    }

    public bool Dock(BaseLayoutItem item)
    {
        return this._dockController.Dock(item);
    }

    public bool Close(BaseLayoutItem item)
    {
        // Read before closing because the close itself may change the panel's state;
        // non-SmartLayoutPanel items yield false.
        bool hasDesiredDocksituation = (item as SmartLayoutPanel)?.HasDockSituation ?? false;
        var closed = this._dockController.Close(item);

        // A panel that had no dock situation before closing has it reset after a successful close;
        // a panel that already had one keeps it, and a failed close changes nothing.
        if (closed && !hasDesiredDocksituation)
        {
            (item as SmartLayoutPanel)?.ResetDockSituation();
        }

        return closed;
    }

    public bool CloseAllButThis(BaseLayoutItem item)
    {
        return this._dockController.CloseAllButThis(item);
    }

    public bool Hide(BaseLayoutItem item)
    {
        return this._dockController.Hide(item);
    }

    public bool Restore(BaseLayoutItem item)
    {
        var parentDock = item as SmartLayoutPanel;
        // For items that are not SmartLayoutPanel, parentDock is null and every ?. call is
        // skipped, leaving a plain restore with the same retry rule.
        parentDock?.EnsureDockSituationIsDesirable();

        bool restored;
        // An exception from the first attempt counts as a failed restore instead of propagating,
        // so the retry path below still runs.
        try 
        {
            restored = this._dockController.Restore(item);
        }
        catch (Exception)
        {
            restored = false;
        }

        // A restore reported as successful still counts as failed when the item ends up with no
        // Parent, for example when it was not re-attached to any group.
        if (!restored || item.Parent == null)
        {
            parentDock?.ResetDockSituation();
            parentDock?.EnsureDockSituationIsDesirable();
            // The second attempt sits outside the try, so its exceptions propagate, and its result
            // is returned as it is.
            restored = this._dockController.Restore(item);
        }

        return restored;
    }

    public bool Rename(BaseLayoutItem item)
    {
        return this._dockController.Rename(item);
    }

    public bool Dock(BaseLayoutItem item, BaseLayoutItem target, LayoutType type)
    {
        return this._dockController.Dock(item, target, type);
    }

    public bool Hide(BaseLayoutItem item, System.Windows.Controls.Dock dock)
    {
        return this._dockController.Hide(item, dock);
    }

    public bool Hide(BaseLayoutItem item, AutoHideGroup target)
    {
        return this._dockController.Hide(item, target);
    }

    public bool Insert(LayoutGroup group, BaseLayoutItem item, int index)
    {
        return this._dockController.Insert(group, item, index);
    }

    public void AddItem(BaseLayoutItem item, BaseLayoutItem target, LayoutType type)
    {
        this._dockController.AddItem(item, target, type);
    }

    public void RemoveItem(BaseLayoutItem item)
    {
        this._dockController.RemoveItem(item);
    }

    public LayoutPanel AddPanel(Point floatLocation, Size floatSize)
    {
        return this._dockController.AddPanel(floatLocation, floatSize);
    }

    public LayoutPanel AddPanel(LayoutType type)
    {
        return this._dockController.AddPanel(type);
    }

    public DocumentGroup AddDocumentGroup(LayoutType type)
    {
        return this._dockController.AddDocumentGroup(type);
    }

    public DocumentPanel AddDocumentPanel(DocumentGroup group)
    {
        return this._dockController.AddDocumentPanel(group);
    }

    public DocumentPanel AddDocumentPanel(Point floatLocation, Size floatSize)
    {
        return this._dockController.AddDocumentPanel(floatLocation, floatSize);
    }

    public DocumentPanel AddDocumentPanel(DocumentGroup group, Uri uri)
    {
        return this._dockController.AddDocumentPanel(group, uri);
    }

    public DocumentPanel AddDocumentPanel(Point floatLocation, Size floatSize, Uri uri)
    {
        return this._dockController.AddDocumentPanel(floatLocation, floatSize, uri);
    }

    public void RemovePanel(LayoutPanel panel)
    {
        this._dockController.RemovePanel(panel);
    }

    public bool CreateNewDocumentGroup(DocumentPanel item, Orientation orientation)
    {
        return this._dockController.CreateNewDocumentGroup(item, orientation);
    }

    public bool MoveToDocumentGroup(DocumentPanel item, bool next)
    {
        return this._dockController.MoveToDocumentGroup(item, next);
    }

    public bool CreateNewDocumentGroup(LayoutPanel item, Orientation orientation)
    {
        return this._dockController.CreateNewDocumentGroup(item, orientation);
    }

    public bool MoveToDocumentGroup(LayoutPanel item, bool next)
    {
        return this._dockController.MoveToDocumentGroup(item, next);
    }

    public T CreateCommand<T>(BaseLayoutItem item)
        where T : DockControllerCommand, new()
    {
        return this._dockController.CreateCommand<T>(item);
    }
}
