/*
 * Extends the DevExpress LayoutPanel with bindable state flags and commands, so a view model can
 * drive docking and also observe it. The IsPanel* properties are two-way. Their change callbacks
 * act on the dock manager only when the flag disagrees with the panel's real state, and the
 * panel's own overrides write the real state back through SetCurrentValue, so mirroring does not
 * loop. Docking events and close requests go to the DataContext when it implements
 * IWorkspaceBridge. The commands marshal their work onto the panel's Dispatcher. Parents that
 * implement ISmartPanelListener are told when the panel loads or moves to a new parent.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Docking.Platform;
using DevExpress.Xpf.Layout.Core;
using EvsaLix.Extensions;
using EvsaLix.UI.Docking;
using EvsaLix.UI.Views;
using ReactiveUI;

namespace EvsaLix.UI.Shell.Dock
{
    public class SmartLayoutPanel : LayoutPanel, IDataContextHost, IDockOperationAware, IDispatcherProtected
    {
        /// <summary>
        /// Registered as BindsTwoWayByDefault, so a plain binding pushes the panel's actual
        /// floating state back to the view model.
        /// </summary>
        public static readonly DependencyProperty IsPanelFloatingProperty =
            DependencyProperty.Register("IsPanelFloating", typeof (bool), typeof (SmartLayoutPanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsPanelFloatingChanged));

        public static readonly DependencyProperty IsPanelHiddenProperty =
            DependencyProperty.Register("IsPanelHidden", typeof (bool), typeof (SmartLayoutPanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsPanelHiddenChanged));

        /// <summary>
        /// This flag has no change callback, so setting it from a binding does not dock the panel.
        /// HandleDockOperationCompleted is the only code here that writes it.
        /// </summary>
        public static readonly DependencyProperty IsPanelDockedProperty =
            DependencyProperty.Register("IsPanelDocked", typeof (bool), typeof (SmartLayoutPanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty IsPanelMaximizedProperty =
            DependencyProperty.Register("IsPanelMaximized", typeof (bool), typeof (SmartLayoutPanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsPanelMaximizedChanged));

        public static readonly DependencyProperty IsPanelActiveProperty =
            DependencyProperty.Register("IsPanelActive", typeof (bool), typeof (SmartLayoutPanel), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsPanelActiveChanged));

        /// <summary>
        /// IsInTabbedGroup and IsInLayoutGroup are one-way status flags, set in OnParentChanged.
        /// </summary>
        public static readonly DependencyProperty IsInTabbedGroupProperty =
            DependencyProperty.Register("IsInTabbedGroup", typeof (bool), typeof (SmartLayoutPanel), new PropertyMetadata(false));

        public static readonly DependencyProperty IsInLayoutGroupProperty =
            DependencyProperty.Register("IsInLayoutGroup", typeof (bool), typeof (SmartLayoutPanel), new PropertyMetadata(false));

        public SmartLayoutPanel()
        {
            // Cycle keeps Tab navigation within the panel's content, which OnPreviewKeyDown relies
            // on when focus sits on the panel itself.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Cycle);

            // The work runs on a thread-pool task. Every read of panel state and the final Close
            // go through Dispatcher.InvokeAsync, so the UI thread is only touched by dispatched
            // calls.
            ClosePanelCommand = ReactiveCommand.CreateFromTask(async token =>
            {
                await Task.Run(async () =>
                {
                    // An already closed panel ends the command without consulting the bridge.
                    var closed = await Dispatcher.InvokeAsync(() => Closed);
                    if (closed)
                    {
                        return;
                    }

                    // The bridge is asked here, inside a _closeBypass context. OnClosing checks
                    // _closeBypass.Ignore before asking the bridge itself.
                    using (_closeBypass.NewContext())
                    {
                        var args = new CancelEventArgs();
                        var bridge = await Dispatcher.InvokeAsync(() => WorkspaceBridge);
                        // HandleCloseRequest is called on the background task, not on the
                        // dispatcher. With no bridge, args.Cancel stays false and the panel
                        // closes.
                        bridge?.HandleCloseRequest(args);
                        if (!args.Cancel)
                        {
                            await Dispatcher.InvokeAsync(Close);
                        }
                    }
                }, token)
                .ConfigureAwait(false);

            });

            // Each of these commands only dispatches the matching method to the UI thread at
            // Normal priority. Cancelling the command token can drop a call that has not run yet.
            PinPanelCommand = ReactiveCommand.CreateFromTask(async token => await Dispatcher.InvokeAsync(Pin, System.Windows.Threading.DispatcherPriority.Normal, token));
            UnPinPanelCommand = ReactiveCommand.CreateFromTask(async token => await Dispatcher.InvokeAsync(UnPin, System.Windows.Threading.DispatcherPriority.Normal, token));
            FloatPanelCommand = ReactiveCommand.CreateFromTask(async token => await Dispatcher.InvokeAsync(Float, System.Windows.Threading.DispatcherPriority.Normal, token));

            MaximizePanelCommand = ReactiveCommand.CreateFromTask(async token => await Dispatcher.InvokeAsync(Maximize, System.Windows.Threading.DispatcherPriority.Normal, token));
            RestorePanelCommand = ReactiveCommand.CreateFromTask(async token => await Dispatcher.InvokeAsync(Restore, System.Windows.Threading.DispatcherPriority.Normal, token));
            ActivatePanelCommand = ReactiveCommand.CreateFromTask(async token => await Dispatcher.InvokeAsync(Activate, System.Windows.Threading.DispatcherPriority.Normal, token));

            // _closeBypass is assigned last, but the command lambdas only read it when they
            // execute, which is after construction.
            DataContextChanged += WhenDataContextChanges;
            _closeBypass = new Bypass();
        }

        public bool IsInTabbedGroup
        {
            get { return (bool) GetValue(IsInTabbedGroupProperty); }
            set { SetValue(IsInTabbedGroupProperty, value); }
        }

        public bool IsInLayoutGroup
        {
            get { return (bool) GetValue(IsInLayoutGroupProperty); }
            set { SetValue(IsInLayoutGroupProperty, value); }
        }

        public bool IsPanelFloating
        {
            get { return (bool) GetValue(IsPanelFloatingProperty); }
            set { SetValue(IsPanelFloatingProperty, value); }
        }

        public bool IsPanelHidden
        {
            get { return (bool) GetValue(IsPanelHiddenProperty); }
            set { SetValue(IsPanelHiddenProperty, value); }
        }

        public bool IsPanelDocked
        {
            get { return (bool) GetValue(IsPanelDockedProperty); }
            set { SetValue(IsPanelDockedProperty, value); }
        }

        public bool IsPanelMaximized
        {
            get { return (bool) GetValue(IsPanelMaximizedProperty); }
            set { SetValue(IsPanelMaximizedProperty, value); }
        }

        public bool IsPanelActive
        {
            get { return (bool) GetValue(IsPanelActiveProperty); }
            set { SetValue(IsPanelActiveProperty, value); }
        }

        public ReactiveCommand<Unit,Unit> ActivatePanelCommand { get; }
        public ReactiveCommand<Unit, Unit> RestorePanelCommand { get; }
        public ReactiveCommand<Unit,Unit> MaximizePanelCommand { get; }
        public ReactiveCommand<Unit,Unit> FloatPanelCommand { get; }
        public ReactiveCommand<Unit, Unit> UnPinPanelCommand { get; }
        public ReactiveCommand<Unit,Unit> PinPanelCommand { get; }
        public ReactiveCommand<Unit,Unit> ClosePanelCommand { get; }

        /// <summary>
        /// Null when the DataContext is not a bridge, and every use is null-conditional, so a panel
        /// without a bridge simply skips those notifications.
        /// </summary>
        private IWorkspaceBridge WorkspaceBridge => DataContext as IWorkspaceBridge;
        private readonly Bypass _closeBypass;

        /// <summary>
        /// Backs the explicit IDataContextHost.DataContextChanged event, which is raised from
        /// WhenDataContextChanges with EventArgs.Empty instead of the WPF dependency-property
        /// arguments.
        /// </summary>
        private event EventHandler InternalDataContextChange;

        internal bool HasDockSituation => DockSituation != null;

        event EventHandler IDataContextHost.DataContextChanged
        {
            add => InternalDataContextChange += value;
            remove => InternalDataContextChange -= value;
        }

        public void HandleDockOperationStarting(DockOperation dockOperation)
        {
            var action = ToDockingAction(dockOperation);
            if (action.HasValue)
            {
                WorkspaceBridge?.HandleDockingActionCompleted(action.Value);
            }
        }

        /// <summary>
        /// A Move leaves IsPanelFloating alone. If the flag disagrees with the real floating state,
        /// Float is queued with BeginInvoke so it runs after the current operation finishes. Every
        /// other operation copies IsFloating into the flag.
        /// </summary>
        public void HandleDockOperationCompleted(DockOperation dockOperation)
        {
            if (dockOperation == DockOperation.Move)
            {
                if (IsPanelFloating != IsFloating)
                {
                    Dispatcher.BeginInvoke(new Action(Float));
                }
            }
            else
            {
                SetCurrentValue(IsPanelFloatingProperty, IsFloating);
            }
            
            // Docked and hidden are derived only from the operation just completed. For example, a
            // Float operation clears both flags.
            SetCurrentValue(IsPanelDockedProperty, dockOperation == DockOperation.Dock);
            SetCurrentValue(IsPanelHiddenProperty, dockOperation == DockOperation.Hide);

            var action = ToDockingAction(dockOperation);
            if (action.HasValue)
            {
                WorkspaceBridge?.HandleDockingActionCompleted(action.Value);
            }
        }

        public void HandleDragging(DockItemDraggingEventArgs args)
        {
            WorkspaceBridge?.HandleDragging(args.ScreenPoint);
        }

        public void Activate()
        {
            Manager?.DockController?.Activate(this, FocusContentOnActivating);
        }

        public void Close()
        {
            Manager?.DockController?.Close(this);
        }

        public void Float()
        {
            Manager?.DockController?.Float(this);
        }

        /// <summary>
        /// Pinning is done by Restore through the MDI controller. OnIsPanelHiddenChanged uses it to
        /// undo UnPin.
        /// </summary>
        public void Pin()
        {
            Restore();
        }

        public void Dock()
        {
            Manager?.DockController?.Dock(this);
        }

        public void Restore()
        {
            Manager?.MDIController?.Restore(this);
        }

        public void UnPin()
        {
            Manager?.DockController?.Hide(this);
        }

        /// <summary>
        /// A closed panel is restored first, so Maximize acts on a panel that is open.
        /// </summary>
        private void Maximize()
        {
            if (IsClosed)
            {
                Manager?.MDIController?.Restore(this);
            }
            Manager?.MDIController?.Maximize(this);
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            WorkspaceBridge?.HandleClosed();
        }

        /// <summary>
        /// The close is offered to the bridge before the base handler runs, so a bridge that sets
        /// e.Cancel can stop it. This step is skipped while _closeBypass.Ignore is set.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!_closeBypass.Ignore)
            {
                WorkspaceBridge?.HandleCloseRequest(e);
            }
            
            base.OnClosing(e);
        }

        /// <summary>
        /// Mirrors activation into IsPanelActive. OnIsPanelActiveChanged then sees IsActive already
        /// true and does not call Activate again.
        /// </summary>
        protected override void OnIsActiveChanged(bool value)
        {
            base.OnIsActiveChanged(value);
            SetCurrentValue(IsPanelActiveProperty, value);
            if (IsPanelActive)
            {
                Focus();
            }
        }

        /// <summary>
        /// Passes focus on to the first focusable element inside the panel, so the panel container
        /// does not keep keyboard focus.
        /// </summary>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Only acts when the panel itself holds focus. Tab moves to the next element and
            // Shift+Tab to the previous, and the key is marked handled so default navigation does
            // not run as well.
            if (e.Key == Key.Tab && Keyboard.FocusedElement == this)
            {
                MoveFocus(new TraversalRequest(Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)
                    ? FocusNavigationDirection.Previous
                    : FocusNavigationDirection.Next));
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }


        protected override void OnIsMaximizedChanged(bool maximized)
        {
            base.OnIsMaximizedChanged(maximized);
            SetCurrentValue(IsPanelMaximizedProperty, maximized);
        }

        /// <summary>
        /// Move, and any other DockOperation without a case, returns null so that callers can skip
        /// it.
        /// </summary>
        private static DockingAction? ToDockingAction(DockOperation operation)
        {
           switch (operation)
           {
                case DockOperation.Close:
                    return DockingAction.Close;
                case DockOperation.Dock:
                    return DockingAction.Dock;
                case DockOperation.Float:
                    return DockingAction.Float;
                case DockOperation.Hide:
                    return DockingAction.Hide;
                case DockOperation.Restore:
                    return DockingAction.Restore;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only turning the flag on does anything: it activates a panel that is not yet active.
        /// Clearing the flag never deactivates the panel.
        /// </summary>
        private static void OnIsPanelActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var panel = d as SmartLayoutPanel;
            if (panel == null)
            {
                return;
            }

            if (!panel.IsActive && panel.IsPanelActive)
            {
                panel.Activate();
            }
        }
        
        /// <summary>
        /// Compares the requested flag with the real IsFloating, so a value written back from
        /// HandleDockOperationCompleted matches and triggers nothing. A real change either floats
        /// the panel or restores it.
        /// </summary>
        private static void OnIsPanelFloatingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var panel = d as SmartLayoutPanel;
            if (panel == null)
            {
                return;
            }

            if (panel.IsFloating != panel.IsPanelFloating)
            {
                if (panel.IsPanelFloating)
                {
                    panel.Float();
                }
                else
                {
                    panel.Restore();
                }
            }
        }

        /// <summary>
        /// The same guard pattern as floating: UnPin hides the panel and Pin restores it, and only
        /// when IsHidden disagrees with the flag.
        /// </summary>
        private static void OnIsPanelHiddenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var panel = d as SmartLayoutPanel;
            if (panel == null)
            {
                return;
            }

            if (panel.IsHidden != panel.IsPanelHidden)
            {
                if (panel.IsPanelHidden)
                {
                    panel.UnPin();
                }
                else
                {
                    panel.Pin();
                }
            }
        }

        /// <summary>
        /// Clearing the flag calls Restore, which also runs for a maximized panel that
        /// OnIsMaximizedChanged has just un-maximized only if the two values still differ.
        /// </summary>
        private static void OnIsPanelMaximizedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var panel = d as SmartLayoutPanel;
            if (panel == null)
            {
                return;
            }

            if (panel.IsPanelMaximized != panel.IsMaximized)
            {
                if (panel.IsPanelMaximized)
                {
                    panel.Maximize();
                }
                else
                {
                    panel.Restore();
                }
            }
        }

        private void WhenDataContextChanges(object sender, DependencyPropertyChangedEventArgs e)
        {
            InternalDataContextChange?.Invoke(this, EventArgs.Empty);
        }

        object IDataContextHost.DataContext
        {
            get => DataContext;
            set => DataContext = value;
        }

        System.Windows.Threading.Dispatcher IDispatcherProtected.Dispatcher => Dispatcher;

        /// <summary>
        /// Parents are notified both here and in OnParentChanged, so a listener can receive
        /// PanelLoaded more than once for the same panel.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
            (Parent as ISmartPanelListener)?.PanelLoaded(this);
        }

        protected override void OnParentChanged()
        {
            base.OnParentChanged();
            // A parent of any kind counts as a layout group. Only a TabbedGroup, including
            // SmartTabbedGroup, sets IsInTabbedGroup.
            SetCurrentValue(IsInLayoutGroupProperty, Parent != null);
            SetCurrentValue(IsInTabbedGroupProperty, Parent is TabbedGroup);
            (Parent as ISmartPanelListener)?.PanelLoaded(this);
        }

        /// <summary>
        /// Manager must be non-null, because GetItems is called without a null check.
        /// </summary>
        internal void EnsureDockSituationIsDesirable()
        {
            var items = Manager.GetItems();

            var shouldReset = false;

            // Drops saved dock situations whose parent is no longer among the manager's items, or
            // whose parent belongs to the "$DecomposedItems" collection (compared
            // case-insensitively).
            SerializableDockSituation.RemoveAll(s => !items.Any(i => Equals(i, s.Parent)) || (s.Parent != null && string.Equals(s.Parent.ParentCollectionName, "$DecomposedItems", StringComparison.OrdinalIgnoreCase)));

            // The panel is reset when it has no usable saved situation and no live one, or when
            // its live DockSituation targets an item the manager no longer holds.
            if (SerializableDockSituation.Count == 0 && DockSituation == null)
            {
                shouldReset = true;
            }
            else if (DockSituation?.DockTarget != null && !items.Any(i => Equals(i, DockSituation?.DockTarget)))
            {
                shouldReset = true;
            }

            if (shouldReset)
            {
                // After the reset, the panel is placed against the layout root on the right side,
                // provided a root exists.
                ResetDockSituation();

                if (Manager?.LayoutRoot != null)
                {
                    UpdateDockSituation(Manager.LayoutRoot, DockType.Right);
                }
            }

            if (IsFloating)
            {
                // This fixes a floating window appearing too high initially due to a DevExpress problem.
                Visibility = Visibility.Collapsed;
                Visibility = Visibility.Visible;
            }
        }

        internal void ResetDockSituation()
        {
            DockSituation = null;
        }
    }
}
