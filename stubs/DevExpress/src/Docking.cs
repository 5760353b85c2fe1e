// Stands in for DevExpress (DevExpress.Xpf.Docking, .Docking.Base, .Docking.Platform,
// .Docking.VisualElements and DevExpress.Xpf.Layout.Core): compile-level replacement, called
// members only. Layout items form a tree of groups; the dock controller changes their state and
// raises the manager's dock operation events around each change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DevExpress.Utils.Serializing.Helpers;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Docking.VisualElements;
using DevExpress.Xpf.Layout.Core;

namespace DevExpress.Xpf.Layout.Core
{
    public enum DockType
    {
        Right
    }

    public interface IView
    {
    }

    public interface IUIElement
    {
    }
}

namespace DevExpress.Xpf.Docking.Base
{
    public enum DockOperation
    {
        Close,
        Dock,
        Float,
        Hide,
        Move,
        Restore
    }

    public class DockOperationStartingEventArgs : EventArgs
    {
        public DockOperationStartingEventArgs(BaseLayoutItem item, DockOperation dockOperation)
        {
            Item = item;
            DockOperation = dockOperation;
        }

        public BaseLayoutItem Item { get; }

        public DockOperation DockOperation { get; }
    }

    public class DockOperationCompletedEventArgs : DockOperationStartingEventArgs
    {
        public DockOperationCompletedEventArgs(BaseLayoutItem item, DockOperation dockOperation) : base(item, dockOperation)
        {
        }
    }

    public class DockItemDraggingEventArgs : EventArgs
    {
        public BaseLayoutItem Item { get; set; }

        public Point ScreenPoint { get; set; }
    }

    public class ShowingMenuEventArgs : EventArgs
    {
        public PopupMenu Menu { get; set; }
    }
}

namespace DevExpress.Xpf.Docking.VisualElements
{
    public enum ClosePageButtonShowMode
    {
        Default,
        InAllTabPageHeaders
    }
}

namespace DevExpress.Xpf.Docking.Platform
{
    public class FloatingPaneWindow : Window
    {
    }
}

namespace DevExpress.Xpf.Docking
{
    public enum ClosedPanelsBarVisibility
    {
        Auto
    }

    public enum DockingStyle
    {
        VS2010
    }

    public enum FloatingDocumentContainer
    {
        DocumentHost
    }

    public enum FloatingMode
    {
        Desktop
    }

    public interface ILayoutAdapter
    {
        string Resolve(DockLayoutManager owner, object item);
    }

    public abstract class BaseLayoutItem : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register(nameof(Caption), typeof(object), typeof(BaseLayoutItem), new PropertyMetadata(null));

        public static readonly DependencyProperty ClosedProperty = DependencyProperty.Register(nameof(Closed), typeof(bool), typeof(BaseLayoutItem), new PropertyMetadata(false));

        private bool _isActive;
        private DockLayoutManager _manager;
        private LayoutGroup _parent;

        protected BaseLayoutItem()
        {
            Loaded += (sender, e) => OnLoaded();
        }

        public object Caption
        {
            get => GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }

        public bool Closed
        {
            get => (bool)GetValue(ClosedProperty);
            set => SetValue(ClosedProperty, value);
        }

        public bool IsClosed => Closed;

        public string BindableName { get; set; }

        public string ParentCollectionName { get; set; }

        public bool IsFloating { get; internal set; }

        public bool IsHidden { get; internal set; }

        public bool IsActive
        {
            get => _isActive;
            internal set
            {
                if (_isActive != value)
                {
                    _isActive = value;
                    OnIsActiveChanged(value);
                }
            }
        }

        public new LayoutGroup Parent
        {
            get => _parent;
            internal set
            {
                _parent = value;
                OnParentChanged();
            }
        }

        public DockLayoutManager Manager
        {
            get => _manager;
            internal set
            {
                if (_manager != value)
                {
                    var oldValue = _manager;
                    _manager = value;
                    OnDockLayoutManagerChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Asks OnClosing first; a cancelled close leaves the item open.
        /// </summary>
        internal bool TryClose()
        {
            var args = new CancelEventArgs();
            OnClosing(args);
            if (args.Cancel)
            {
                return false;
            }

            Closed = true;
            OnClosed();
            return true;
        }

        protected virtual Thickness CoerceActualMargin(Thickness value) => value;

        protected virtual void OnClosing(CancelEventArgs e)
        {
        }

        protected virtual void OnClosed()
        {
        }

        protected virtual void OnDockLayoutManagerChanged(DockLayoutManager oldValue, DockLayoutManager newValue)
        {
        }

        protected virtual void OnIsActiveChanged(bool value)
        {
        }

        protected virtual void OnLoaded()
        {
        }

        protected virtual void OnParentChanged()
        {
        }
    }

    public class LayoutGroup : BaseLayoutItem
    {
        public LayoutGroup()
        {
            Items.CollectionChanged += (sender, e) => OnItemsCollectionChanged(sender, e);
        }

        public ObservableCollection<BaseLayoutItem> Items { get; } = new ObservableCollection<BaseLayoutItem>();

        public Orientation Orientation { get; set; }

        public bool IsInitializing => !IsInitialized;

        /// <summary>
        /// Every item below this group, nested groups' items included.
        /// </summary>
        public BaseLayoutItem[] GetItems() => Items.SelectMany(i => new[] { i }.Concat((i as LayoutGroup)?.GetItems() ?? new BaseLayoutItem[0])).ToArray();

        protected sealed override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            OnInitialized();
        }

        protected virtual void OnInitialized()
        {
        }

        protected virtual void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var item in e.NewItems?.OfType<BaseLayoutItem>() ?? Enumerable.Empty<BaseLayoutItem>())
            {
                item.Manager = Manager;
                item.Parent = this;
            }
        }

        protected override void OnDockLayoutManagerChanged(DockLayoutManager oldValue, DockLayoutManager newValue)
        {
            base.OnDockLayoutManagerChanged(oldValue, newValue);
            foreach (var item in Items)
            {
                item.Manager = newValue;
            }
        }
    }

    public class TabbedGroup : LayoutGroup
    {
    }

    public class DocumentGroup : TabbedGroup
    {
        public static readonly DependencyProperty ClosePageButtonShowModeProperty = DependencyProperty.Register(nameof(ClosePageButtonShowMode), typeof(ClosePageButtonShowMode), typeof(DocumentGroup),
            new FrameworkPropertyMetadata(ClosePageButtonShowMode.Default));

        public ClosePageButtonShowMode ClosePageButtonShowMode
        {
            get => (ClosePageButtonShowMode)GetValue(ClosePageButtonShowModeProperty);
            set => SetValue(ClosePageButtonShowModeProperty, value);
        }

        protected virtual bool CoerceIsDropDownButtonVisible(bool visible) => visible;

        protected virtual bool CoerceIsRestoreButtonVisible(bool visible) => visible;
    }

    public class FloatGroup : LayoutGroup
    {
    }

    public class AutoHideGroup : LayoutGroup
    {
    }

    public class DockSituation
    {
        public DockSituation(BaseLayoutItem dockTarget)
        {
            DockTarget = dockTarget;
        }

        public BaseLayoutItem DockTarget { get; }
    }

    public class SerializableDockSituation
    {
        public BaseLayoutItem Parent { get; set; }
    }

    public class LayoutPanel : BaseLayoutItem
    {
        private bool _isMaximized;

        public bool FocusContentOnActivating { get; set; } = true;

        public DockSituation DockSituation { get; set; }

        public List<SerializableDockSituation> SerializableDockSituation { get; } = new List<SerializableDockSituation>();

        public bool IsMaximized
        {
            get => _isMaximized;
            internal set
            {
                if (_isMaximized != value)
                {
                    _isMaximized = value;
                    OnIsMaximizedChanged(value);
                }
            }
        }

        public void UpdateDockSituation(LayoutGroup target, DockType type) => DockSituation = new DockSituation(target);

        protected virtual void OnIsMaximizedChanged(bool maximized)
        {
        }
    }

    public class DocumentPanel : LayoutPanel
    {
    }

    public static class LayoutItemsHelper
    {
        public static BaseLayoutItem[] GetItems(LayoutGroup group) => group.GetItems();
    }

    public interface IActiveItemOwner
    {
        DockLayoutManager Container { get; }

        BaseLayoutItem ActiveItem { get; set; }

        void Activate(BaseLayoutItem item);

        void Activate(BaseLayoutItem item, bool setFocus);
    }

    public class DockControllerCommand
    {
    }

    public interface IDockController : IActiveItemOwner, IDisposable
    {
        FloatGroup Float(BaseLayoutItem item);
        bool Dock(BaseLayoutItem item);
        bool Close(BaseLayoutItem item);
        bool CloseAllButThis(BaseLayoutItem item);
        bool Hide(BaseLayoutItem item);
        bool Restore(BaseLayoutItem item);
        bool Rename(BaseLayoutItem item);
        bool Dock(BaseLayoutItem item, BaseLayoutItem target, DockType type);
        bool Hide(BaseLayoutItem item, Dock dock);
        bool Hide(BaseLayoutItem item, AutoHideGroup target);
        bool Insert(LayoutGroup group, BaseLayoutItem item, int index);
        void AddItem(BaseLayoutItem item, BaseLayoutItem target, DockType type);
        void RemoveItem(BaseLayoutItem item);
        LayoutPanel AddPanel(Point floatLocation, Size floatSize);
        LayoutPanel AddPanel(DockType type);
        DocumentGroup AddDocumentGroup(DockType type);
        DocumentPanel AddDocumentPanel(DocumentGroup group);
        DocumentPanel AddDocumentPanel(Point floatLocation, Size floatSize);
        DocumentPanel AddDocumentPanel(DocumentGroup group, Uri uri);
        DocumentPanel AddDocumentPanel(Point floatLocation, Size floatSize, Uri uri);
        void RemovePanel(LayoutPanel panel);
        bool CreateNewDocumentGroup(DocumentPanel item, Orientation orientation);
        bool MoveToDocumentGroup(DocumentPanel item, bool next);
        bool CreateNewDocumentGroup(LayoutPanel item, Orientation orientation);
        bool MoveToDocumentGroup(LayoutPanel item, bool next);
        T CreateCommand<T>(BaseLayoutItem item) where T : DockControllerCommand, new();
    }

    public interface IMDIController
    {
        bool Restore(BaseLayoutItem item);

        bool Maximize(BaseLayoutItem item);
    }

    /// <summary>
    /// Changes item state for close, float, dock, hide and restore; the other operations are not
    /// carried out by the stand-in and report false or null.
    /// </summary>
    public class DockController : IDockController, IMDIController
    {
        private BaseLayoutItem _activeItem;

        public DockController(DockLayoutManager container)
        {
            Container = container;
        }

        public DockLayoutManager Container { get; }

        public BaseLayoutItem ActiveItem
        {
            get => _activeItem;
            set
            {
                if (_activeItem != null)
                {
                    _activeItem.IsActive = false;
                }

                _activeItem = value;
                if (value != null)
                {
                    value.IsActive = true;
                }
            }
        }

        public void Activate(BaseLayoutItem item) => Activate(item, true);

        public void Activate(BaseLayoutItem item, bool setFocus)
        {
            ActiveItem = item;
            if (setFocus)
            {
                item.Focus();
            }
        }

        public void Dispose()
        {
        }

        public FloatGroup Float(BaseLayoutItem item)
        {
            // Float only sets IsFloating in this stub. It gives null unless the item already sits
            // in a FloatGroup, unlike DevExpress, which moves the item into a float group and
            // returns it.
            Run(item, DockOperation.Float, () => item.IsFloating = true);
            return item.Parent as FloatGroup;
        }

        public bool Dock(BaseLayoutItem item) => Run(item, DockOperation.Dock, () =>
        {
            item.IsFloating = item.IsHidden = false;
            return true;
        });

        public bool Close(BaseLayoutItem item) => Run(item, DockOperation.Close, item.TryClose);

        /// <summary>
        /// Hide only sets IsHidden in this stub. The dock side or target group given to the other
        /// overloads is ignored, unlike DevExpress, which moves the item into an auto-hide group.
        /// </summary>
        public bool Hide(BaseLayoutItem item) => Run(item, DockOperation.Hide, () => item.IsHidden = true);

        public bool Restore(BaseLayoutItem item) => Run(item, DockOperation.Restore, () =>
        {
            item.Closed = item.IsHidden = false;
            if (item is LayoutPanel panel)
            {
                panel.IsMaximized = false;
            }

            return true;
        });

        public bool Maximize(BaseLayoutItem item) => item is LayoutPanel panel && (panel.IsMaximized = true);

        public void RemovePanel(LayoutPanel panel) => panel.Parent?.Items.Remove(panel);

        public bool CloseAllButThis(BaseLayoutItem item) => false;
        public bool Rename(BaseLayoutItem item) => false;
        public bool Dock(BaseLayoutItem item, BaseLayoutItem target, DockType type) => false;
        public bool Hide(BaseLayoutItem item, Dock dock) => Hide(item);
        public bool Hide(BaseLayoutItem item, AutoHideGroup target) => Hide(item);
        public bool Insert(LayoutGroup group, BaseLayoutItem item, int index) => false;
        public void AddItem(BaseLayoutItem item, BaseLayoutItem target, DockType type) { }
        public void RemoveItem(BaseLayoutItem item) => item.Parent?.Items.Remove(item);
        public LayoutPanel AddPanel(Point floatLocation, Size floatSize) => null;
        public LayoutPanel AddPanel(DockType type) => null;
        public DocumentGroup AddDocumentGroup(DockType type) => null;
        public DocumentPanel AddDocumentPanel(DocumentGroup group) => null;
        public DocumentPanel AddDocumentPanel(Point floatLocation, Size floatSize) => null;
        public DocumentPanel AddDocumentPanel(DocumentGroup group, Uri uri) => null;
        public DocumentPanel AddDocumentPanel(Point floatLocation, Size floatSize, Uri uri) => null;
        public bool CreateNewDocumentGroup(DocumentPanel item, Orientation orientation) => false;
        public bool MoveToDocumentGroup(DocumentPanel item, bool next) => false;
        public bool CreateNewDocumentGroup(LayoutPanel item, Orientation orientation) => false;
        public bool MoveToDocumentGroup(LayoutPanel item, bool next) => false;
        public T CreateCommand<T>(BaseLayoutItem item) where T : DockControllerCommand, new() => new T();

        private bool Run(BaseLayoutItem item, DockOperation operation, Func<bool> change)
        {
            Container.RaiseDockOperationStarting(new DockOperationStartingEventArgs(item, operation));
            var done = change();
            Container.RaiseDockOperationCompleted(new DockOperationCompletedEventArgs(item, operation));
            return done;
        }
    }

    public interface ISerializationController
    {
    }

    public class SerializationController : ISerializationController
    {
        public SerializationController(DockLayoutManager container)
        {
        }

        protected virtual void OnStartDeserializing(object sender, StartDeserializingEventArgs e)
        {
        }

        protected virtual BaseLayoutItem CreateItemByType(XtraPropertyInfo info, string typeStr)
        {
            switch (typeStr)
            {
                case "LayoutGroup": return new LayoutGroup();
                case "TabbedGroup": return new TabbedGroup();
                case "DocumentGroup": return new DocumentGroup();
                case "FloatGroup": return new FloatGroup();
                case "LayoutPanel": return new LayoutPanel();
                case "DocumentPanel": return new DocumentPanel();
                default: return null;
            }
        }
    }

    public class DockLayoutManager : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(DockLayoutManager), new PropertyMetadata(null));

        private IDockController _dockController;
        private LayoutGroup _layoutRoot;

        public event EventHandler<ShowingMenuEventArgs> ShowingMenu;
        public event EventHandler<DockOperationStartingEventArgs> DockOperationStarting;
        public event EventHandler<DockOperationCompletedEventArgs> DockOperationCompleted;
        public event EventHandler<DockItemDraggingEventArgs> DockItemDragging;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public LayoutGroup LayoutRoot
        {
            get => _layoutRoot;
            set
            {
                _layoutRoot = value;
                value.Manager = this;
            }
        }

        public IDockController DockController => _dockController ??= CreateDockController();

        public IMDIController MDIController => DockController as IMDIController ?? new DockController(this);

        public bool AllowAeroSnap { get; set; }
        public bool AllowCustomization { get; set; }
        public bool AllowDocumentSelector { get; set; }
        public bool AllowFloatGroupTransparency { get; set; }
        public ClosedPanelsBarVisibility ClosedPanelsBarVisibility { get; set; }
        public DockingStyle DockingStyle { get; set; }
        public bool EnableWin32Compatibility { get; set; }
        public FloatingDocumentContainer FloatingDocumentContainer { get; set; }
        public FloatingMode FloatingMode { get; set; }
        public bool IsSynchronizedWithCurrentItem { get; set; }
        public bool ManualClosedPanelsBarVisibility { get; set; }
        public bool OwnsFloatWindows { get; set; }
        public bool RedrawContentWhenResizing { get; set; }
        public bool ShowFloatWindowsInTaskbar { get; set; }

        /// <summary>
        /// The root group and every item below it.
        /// </summary>
        public BaseLayoutItem[] GetItems() => LayoutRoot == null ? new BaseLayoutItem[0] : new BaseLayoutItem[] { LayoutRoot }.Concat(LayoutRoot.GetItems()).ToArray();

        /// <summary>
        /// BeginUpdate and EndUpdate do nothing in this stub, unlike DevExpress, which holds back
        /// layout updates between them.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        /// <summary>
        /// Writes the item names in the layout's XML shape; the stand-in keeps its current layout
        /// on restore.
        /// </summary>
        public void SaveLayoutToStream(Stream stream)
        {
            var items = GetItems().Select(i => new XElement("property", new XAttribute("name", "Item"), new XElement("property", new XAttribute("name", "Name"), i.Name)));
            new XDocument(new XElement("XtraSerializer",
                new XElement("property", new XAttribute("name", "$DockLayoutManager"),
                    new XElement("property", new XAttribute("name", "Items"), items)))).Save(stream);
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
        }

        internal void RaiseDockOperationStarting(DockOperationStartingEventArgs e) => DockOperationStarting?.Invoke(this, e);

        internal void RaiseDockOperationCompleted(DockOperationCompletedEventArgs e) => DockOperationCompleted?.Invoke(this, e);

        protected virtual IDockController CreateDockController() => new DockController(this);

        protected virtual DocumentGroup CreateDocumentGroup() => new DocumentGroup();

        protected virtual FloatGroup CreateFloatGroup() => new FloatGroup();

        protected virtual IView CreateFloatingView(IUIElement element) => null;

        protected virtual LayoutGroup CreateLayoutGroup() => new LayoutGroup();

        protected virtual LayoutPanel CreateLayoutPanel() => new LayoutPanel();

        protected virtual ISerializationController CreateSerializationController() => new SerializationController(this);

        protected virtual TabbedGroup CreateTabbedGroup() => new TabbedGroup();
    }
}
