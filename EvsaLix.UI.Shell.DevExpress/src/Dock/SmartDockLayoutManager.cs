using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Linq;
using System.Xml.XPath;
using EvsaLix.UI.Docking;
using EvsaLix.UI.ViewModels.Docking;
using EvsaLix.UI.Views;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Docking.VisualElements;
using DevExpress.Xpf.Layout.Core;
using Humanizer;

namespace EvsaLix.UI.Shell.Dock
{
    public class SmartDockLayoutManager : DockLayoutManager, ISuspendableView
    {
        #region Fields

        public static readonly DependencyProperty CollapseFloatGroupsProperty = DependencyProperty.Register(
            nameof(CollapseFloatGroups),
            typeof(bool),
            typeof(SmartDockLayoutManager),
            new PropertyMetadata(true)
        );

        // A place to store the layout we got from the shell before it gets closed out
        private string _cleanLayout;

        // We use long here because Interlocked cannot operate on bool
        private long _suspendCount;

        // The layout waiting to be restored once the layout is no longer suspended
        private string _layout;

        #endregion

        public SmartDockLayoutManager()
        {
            ShowingMenu += WhenContextMenuShows;
            DataContextChanged += WhenDataContextChanges;
            DXSerializer.SetLayoutVersion(this, "2.0");
            DXSerializer.AddLayoutUpgradeHandler(this, OnLayoutUpgrade);
            DockOperationStarting += WhenDockOperationsStarts;
            DockOperationCompleted += WhenDockOperationCompletes;
            DockItemDragging += WhenDockItemIsDragging;
            
            Loaded += (_, __) => {
                MountingContainer = this.TryFindParent<IMountContainer>();
                MountingContainer?.DidMount(this);
                UpdateLayoutPersistence();
            };

            Unloaded += (_, __) => {
                MountingContainer?.DidUnMount(this);
                MountingContainer = null;
                UpdateLayoutPersistence();
            };
        }

        #region Properties

        protected internal IMountContainer MountingContainer { get; private set; }

        internal bool IsLayoutSuspended => Interlocked.Read(ref _suspendCount) > 0;

        public bool CollapseFloatGroups
        {
            get { return (bool)GetValue(CollapseFloatGroupsProperty); }
            set { SetValue(CollapseFloatGroupsProperty, value); }
        }

        #endregion

        #region Public Methods

        // We're using a dispatch here so that we don't get redraw errors from DevExpress
        public void HideFloatGroups()
        {
            // The change goes through the dispatcher, so it takes effect after the current call
            // returns, not right away. SetCurrentValue keeps any binding or style on the property.
            Dispatcher.InvokeAsync(() => SetCurrentValue(CollapseFloatGroupsProperty, true));
        }

        public void RestoreFloatGroups()
        {
            Dispatcher.InvokeAsync(() => SetCurrentValue(CollapseFloatGroupsProperty, false));
        }

        public void RestoreLayout(string layout)
        {
            // The newest request always wins. If a layout is already pending while suspended, this
            // one replaces it, and only the last layout is applied when the count drops to zero.
            _layout = layout;

            // While suspended, storing the layout is enough, because the final ResumeLayout will
            // restore it.
            if (IsLayoutSuspended)
                return;

            // A suspend followed by a resume raises the count to 1 and lowers it back to 0. That
            // runs the restore right away by the same path the suspended case uses.
            SuspendLayout();
            ResumeLayout();
        }

        #endregion

        #region Protected Methods

        protected override IDockController CreateDockController()
        {
            return new SmartDockController(base.CreateDockController());
        }

        protected override DocumentGroup CreateDocumentGroup()
        {
            return new SmartDocumentGroup();
        }

        protected override FloatGroup CreateFloatGroup()
        {
            var group = new SmartFloatGroup();
            // Each float group is bound to CollapseFloatGroups, so one property change hides or
            // shows every floating group. Groups created later pick up the current value through
            // the binding.
            BindingOperations.SetBinding(group, SmartFloatGroup.IsCollapsedProperty, new Binding(nameof(CollapseFloatGroups)) { Source = this });
            return group;
        }

        protected override IView CreateFloatingView(IUIElement element)
        {
            // These are set before the base view is built, so a new floating window is owned by
            // the host and kept out of the taskbar from the start.
            OwnsFloatWindows = true;
            ShowFloatWindowsInTaskbar = false;
            return base.CreateFloatingView(element);
        }

        protected override LayoutGroup CreateLayoutGroup()
        {
            return new SmartLayoutGroup();
        }

        protected override LayoutPanel CreateLayoutPanel()
        {
            return new SmartLayoutPanel();
        }

        protected override ISerializationController CreateSerializationController()
        {
            return new SmartSerializationController(this);
        }

        protected override TabbedGroup CreateTabbedGroup()
        {
            return new SmartTabbedGroup();
        }

        #endregion

        #region Internal Methods

        internal void ResumeLayout()
        {
            // The count is shared by nested suspends, so only the call that brings it back to zero
            // applies the pending layout. Earlier resumes return at once, and the stored layout
            // waits for the last one.
            if (Interlocked.Decrement(ref _suspendCount) > 0)
                return;

            if (!string.IsNullOrEmpty(_layout))
            {
                ActuallyRestoreLayout(_layout);
                // The pending layout is cleared only after a restore. A later resume with no new
                // request then does nothing.
                _layout = null;
            }
            else
            {
                this.EndUpdate();
            }
        }

        internal void SuspendLayout()
        {
            // The interlocked call here is necessary to prevent the weird thing that happens, where
            // because our restore is an asynchronous thing, it's possible Dispose gets called before
            // the dispatcher kicks off to restore. Since we keep track and can ensure only one
            // restore happens, we get a proper count
            if (Interlocked.Increment(ref _suspendCount) == 1)
                this.BeginUpdate();
        }

        internal static bool DefinesNullContent(SmartLayoutPanel p)
        {
            if (string.IsNullOrEmpty(p.ParentCollectionName))
                return false;

            // A "$" prefix marks a panel that may exist without content. A null or empty name
            // never counts as one.
            return p.ParentCollectionName.StartsWith("$", StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Protected Properties

        protected IWorkspaceManager WorkspaceManager => global::DevExpress.Xpf.Core.WorkspaceManager.GetWorkspaceManager(this);

        #endregion

        #region Private Methods

        private void ActuallyRestoreLayout(string layout)
        {
            // Preserve the cursor, because we're setting it to wait throughout this process
            var cursor = Mouse.OverrideCursor;

            List<SmartLayoutPanel> panelsToClose = null;

            try
            {
                
                Mouse.OverrideCursor = Cursors.Wait;

                
                // The first layout seen is captured before any import changes the panels. This is
                // what RestoreCleanLayout falls back to when an empty layout is asked for.
                SaveCleanLayout();

                // Firstly, get a list of all the panels currently shown and reset how each one is docked.

                var oldItems = this.GetItems().OfType<SmartLayoutPanel>().ToList();

                // Every panel is reset before the import, so docking state left over from the
                // previous layout does not carry into the new one.
                oldItems.ForEach(p => p.ResetDockSituation());
                
                
                // Normalize the manager properties stored in the layout XML
                var scrubbedXml = ScrubLayout(layout);

                // The panel names are read from the raw layout rather than the scrubbed one.
                // Scrubbing only rewrites manager properties, so both give the same names.
                var titlesWithLayouts = FindPanelsWithLayout(layout);

                // Confirm all the panels in the current display have a bindable name
                oldItems.Where(p => string.IsNullOrEmpty(p.BindableName)).ForEach(p => p.BindableName = (p.DataContext as IWorkspace)?.Name);

                // The panels for which there is no layout specification
                var actuallyRemovedPanels = oldItems.Except(oldItems.Where(p => titlesWithLayouts.Contains(p.BindableName)));
                
                // From the panels without a specified layout, remember those that are still open
                panelsToClose = actuallyRemovedPanels.Where(p => !p.Closed).ToList();

                // Create memory stream containing UTF-8 of the layout
                using (var ms = scrubbedXml.ToMemoryStream(Encoding.UTF8))
                {
                    try
                    {
                        // Finally, try and load the layout from the stream
                        RestoreLayoutFromStream(ms);
                    }
                    catch
                    {
                    }
                }
            }
            finally
            {
                // EndUpdate sits in finally so that it balances the BeginUpdate from SuspendLayout
                // even when parsing the layout throws.
                this.EndUpdate();

                // Some properties get scrambled by importing a layout so resume normalizing them 
                FixProperties();
                // Everything after EndUpdate runs against the imported layout, because the import
                // overwrites these manager settings.
                FixLayoutRoot();
                // Panels are pruned after properties and root are fixed, so removal works on the
                // final tree.
                RemoveBadPanels();

                // If we updated property and restored panes that are now closed, open them back up
                if (panelsToClose != null)
                {
                    // Only panels that were open before the import and have no entry in the new
                    // layout are reopened. Panels the layout itself closes stay closed.
                    panelsToClose.Where(p => p.IsClosed).ForEach(p => p.Closed = false);
                }

                // The saved cursor is put back rather than cleared, so an override set by a caller
                // is kept.
                Mouse.OverrideCursor = cursor;
            }
        }

        /// <summary>
        /// Normalizes some of the settings on this DockLayout. Some things we do throughout the
        /// life of the application cause the settings to continually needed correction, particularly
        /// after we import a layout. For instance, when we restore a panel, it retrieves properties
        /// from the node which provides. Changes to them affect the layout we store in DevExpress
        /// which in turn seems to cause the manager to get overzealous when accepting parameters
        /// that it should also communicate back to the node as part of the state of the restored panel.
        /// </summary>
        /// <remarks>
        ///               During layout import, changes were detected to the following
        ///               properties that took place when they got upgraded due to the above behavior
        ///               of dev platform. This method is normalizing these properties.
        /// </remarks>
        private void FixProperties()
        {

            this.AllowCustomization = false; // Don't let users diddle with layout
            this.AllowDocumentSelector = true; // Turn on CTRL-TAB and SHIFT-CTRL-TAB in our docking container
            this.AllowFloatGroupTransparency = false;
            this.ClosedPanelsBarVisibility = ClosedPanelsBarVisibility.Auto;
            this.DockingStyle = DockingStyle.VS2010;
            this.FloatingDocumentContainer = FloatingDocumentContainer.DocumentHost; // All documents
            this.FloatingMode = FloatingMode.Desktop;
            this.IsSynchronizedWithCurrentItem = true;
            this.AllowAeroSnap = true; // Native aero support
            this.EnableWin32Compatibility = true;
            this.ManualClosedPanelsBarVisibility = false;   // Auto-hide "closed panels bar"
            this.OwnsFloatWindows = true;
            this.RedrawContentWhenResizing = false;
            this.ShowFloatWindowsInTaskbar = false;  // Float window defaults to owned
        }

        /// <remarks>
        /// If we don't have a layout root, bad things happen with the saved layout, at least
        /// if we're upgrading. Let's make sure we always put something here.
        /// </remarks>
        private void FixLayoutRoot()
        {
            if (LayoutRoot != null)
                return;

            LayoutRoot = new SmartLayoutGroup()
            {
                Margin = new Thickness(0),
                Orientation = Orientation.Horizontal,
                Name = "Root"
            };
        }

        /// <summary>
        /// A convenience method for extracting a list of IDs of panels which are represented
        /// in a given layout.
        /// </summary>
        /// <param name="layout">The string containing the layout to parse</param>
        /// <returns>A list of strings containing the names of each panel</returns>
        private static IList<string> FindPanelsWithLayout(string layout)
        {
            using var sr = new StringReader(layout);
            var doc = XDocument.Load(sr);

            // The expected shape is Root → property[name=$DockLayoutManager] →
            // property[name=Items] → each item's property[name=Name]. A missing level gives an
            // empty list, so no open panel matches and every open panel counts as lacking a
            // layout.
            var titles = doc.Root?.Elements("property").FirstOrDefault(e => e.Attribute("name")?.Value == "$DockLayoutManager")
                ?.Elements("property").FirstOrDefault(e => e.Attribute("name")?.Value == "Items")
                ?.Elements().SelectMany(item => item.Elements("property").Where(e => e.Attribute("name")?.Value == "Name").Select(n => n.Value))
                .Where(p => !string.IsNullOrEmpty(p)).ToList() ?? new List<string>();

            return titles;
        }

        /// <summary>
        /// Take the XML we get back from the DevExpress panel/docking layout, and set the manager
        /// properties it holds to the values we use to manage the container.
        /// </summary>
        /// <param name="layout">The layout as it was handed to us from the DevExpress control</param>
        private static string ScrubLayout(string layout)
        {
            using var sr = new StringReader(layout);
            var doc = XDocument.Load(sr);
            
            var q = doc.Root
                ?.Elements("property")
                .FirstOrDefault(e => e.Attribute("name")?.Value == "$DockLayoutManager")
                ?.Elements("property");

            // If the layout has no $DockLayoutManager section, it is returned unchanged.
            // Properties that are absent from the section are skipped rather than added.
            if (q == null)
                return layout;

            q.FirstOrDefault(e => e.Attribute("name")?.Value == "AllowCustomization")?.SetValue("false");
            q.FirstOrDefault(e => e.Attribute("name")?.Value == "AllowDocumentSelector")?.SetValue("true");
            q.FirstOrDefault(e => e.Attribute("name")?.Value == "AllowFloatGroupTransparency")?.SetValue("false");
            q.FirstOrDefault(e => e.Attribute("name")?.Value == "ClosedPanelsBarVisibility")?.SetValue("Never");
            q.FirstOrDefault(e => e.Attribute("name")?.Value == "DockingStyle")?.SetValue("VS2010");
            q.FirstOrDefault(e => e.Attribute("name")?.Value == "FloatingDocumentContainer")?.SetValue("DocumentHost");
            q.FirstOrDefault(e => e.Attribute("name")?.Value == "FloatingMode")?.SetValue("Desktop");
            q.FirstOrDefault(e => e.Attribute("name")?.Value == "IsSynchronizedWithCurrentItem")?.SetValue("true");
            q.FirstOrDefault(e => e.Attribute("name")?.Value == "AllowAeroSnap")?.SetValue("true");
            q.FirstOrDefault(e => e.Attribute("name")?.Value == "EnableWin32Compatibility")?.SetValue("false");
            q.FirstOrDefault(e => e.Attribute("name")?.Value == "ManualClosedPanelsBarVisibility")?.SetValue("false");
            q.FirstOrDefault(e => e.Attribute("name")?.Value == "OwnsFloatWindows")?.SetValue("true");
            q.FirstOrDefault(e => e.Attribute("name")?.Value == "RedrawContentWhenResizing")?.SetValue("false");
            q.FirstOrDefault(e => e.Attribute("name")?.Value == "ShowFloatWindowsInTaskbar")?.SetValue("false");

            return doc.ToString();
        }

        private string GetCurrentDockLayout()
        {
            string html;

            try
            {
                using (var stream = new MemoryStream())
                {
                    SaveLayoutToStream(stream);
                    stream.Seek(0, SeekOrigin.Begin);

                    using (var reader = new StreamReader(stream))
                        html = reader.ReadToEnd();
                }
            }
            catch
            {
                // A failure while saving is reported as null, and callers get no layout instead of
                // an exception.
                html = null;
            }

            return html;        
        }

        // When an older layout gets upgraded, drop the panels that can't be shown
        private void OnLayoutUpgrade(object sender, LayoutUpgradeEventArgs e)
        {
            RemoveBadPanels();
        }

        private void RemoveBadPanels()
        {
            // Remove all panels that have no content
            GetItemsToRemove().ForEach(p => DockController.RemovePanel(p));
            // Only panels that have a workspace get their docking checked. The removal above has
            // already dropped those with null content.
            this.GetItems().OfType<SmartLayoutPanel>().Where(p => p.DataContext is IWorkspace).ForEach(p => p.EnsureDockSituationIsDesirable());
        }

        private List<SmartLayoutPanel> GetItemsToRemove()
        {
            // A panel is removed when its workspace content is null, or when it has no workspace
            // at all. The one exception is a panel whose ParentCollectionName starts with "$",
            // which is allowed to have no content.
            return this.GetItems().OfType<SmartLayoutPanel>().Where(p => (p.DataContext as IWorkspace)?.Content == null && !DefinesNullContent(p)).ToList();
        }

        private void RestoreCleanLayout()
        {
            if (_cleanLayout == null)
                return;

            RestoreLayout(_cleanLayout);
        }

        private void RestoreDockLayout(string layout)
        {
            var shell = Window.GetWindow(this) as IShell;

            // While the shell is closing, restore requests are ignored so the layout is not
            // rebuilt during teardown.
            if (shell != null && shell.IsClosing)
                return;

            // An empty or null layout means returning to the layout captured on first restore. If
            // none was captured yet, nothing happens.
            if (string.IsNullOrEmpty(layout))
            {
                RestoreCleanLayout();
                return;
            }
            RestoreLayout(layout);
        }

        private void SaveCleanLayout()
        {

            // I put this in the rule because there was a weird situation where the
            // filegazer was getting hit twice (once due to the begininit, once due
            // to the ready notification). This meant that the restore process was getting
            // snagged on itself. The existence of the _cleanlayout variable, however, does
            // tell us the shell is already ready, so this avoids the possiblity of some
            // repeat loading.
            if (_cleanLayout != null)
                return;

            _cleanLayout = GetCurrentDockLayout();
        }

        private void WhenContextMenuShows(object sender, ShowingMenuEventArgs e)
        {
            // A menu item is hidden only when its command explicitly reports that it cannot run.
            // Items with no command stay visible.
            foreach (var item in e.Menu.Items.OfType<BarItem>().Where(b => b.Command?.CanExecute(null) == false).ToList())
                e.Menu.Items.Remove(item);
        }

        private void WhenDataContextChanges(object sender, DependencyPropertyChangedEventArgs e)
        {
            (e.OldValue as DockViewModel)?.ConfigureLayoutPersistence(null, null);
            UpdateLayoutPersistence();
        }

        private void UpdateLayoutPersistence()
        {
            if (!(DataContext is DockViewModel vm))
                return;

            // The view model's save and restore functions are wired only while the control is
            // loaded. Unloading or changing the data context clears them.
            if (IsLoaded)
            {
                // Set layout saving and restoring functions
                vm.ConfigureLayoutPersistence(
                    () =>
                    {
                        // No dispatch is attempted once shutdown has begun, because Invoke would
                        // not run. The saver returns null instead.
                        return Dispatcher.HasShutdownStarted || Dispatcher.HasShutdownFinished
                            ? null
                            : Dispatcher.Invoke(GetCurrentDockLayout);
                    }, 
                    s =>
                    {
                        // The view model may call in from another thread, so the restore is
                        // marshalled onto the UI thread.
                        Dispatcher.Invoke(() =>
                        {
                            RestoreDockLayout(s);
                        });
                    }
                );
            }
            else
            {
                // Clear the save and restore functions
                vm.ConfigureLayoutPersistence(null, null);
            }
        }

        private void WhenDockItemIsDragging(object sender, DockItemDraggingEventArgs e)
        {
            (e.Item as IDockOperationAware)?.HandleDragging(e);
        }

        private void WhenDockOperationCompletes(object sender, DockOperationCompletedEventArgs e)
        {

            (e.Item as IDockOperationAware)?.HandleDockOperationCompleted(e.DockOperation);
        }

        private void WhenDockOperationsStarts(object sender, DockOperationStartingEventArgs e)
        {
            (e.Item as IDockOperationAware)?.HandleDockOperationStarting(e.DockOperation);
        }

        #endregion

        #region ISuspendableView Implementation

        void ISuspendableView.SuspendLayout()
        {
            SuspendLayout();
        }

        void ISuspendableView.ResumeLayout()
        {
            ResumeLayout();
        }

        #endregion
    }

    public class SmartDocumentGroup : DocumentGroup, IDockOperationAware
    {
        static SmartDocumentGroup()
        {
            // The coerce callback always returns InAllTabPageHeaders, so any value set from a
            // style, layout import or code is replaced and every tab shows a close button.
            ClosePageButtonShowModeProperty.OverrideMetadata(
                typeof(SmartDocumentGroup),
                new FrameworkPropertyMetadata(
                    ClosePageButtonShowMode.InAllTabPageHeaders,
                    null,
                    (o, value) => ClosePageButtonShowMode.InAllTabPageHeaders
                )
            );
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            // Show a close button in every tab, by applying required settings
            ClosePageButtonShowMode = ClosePageButtonShowMode.InAllTabPageHeaders;
        }

        protected override Thickness CoerceActualMargin(Thickness value)
        {
            // This thing really does not like it when there's a margin inside the tab control,
            // because it needs to stretch out to fill the area, so ignore whatever is set and
            // always return a zero-width thickness
            return new Thickness(0);
        }

        protected override bool CoerceIsDropDownButtonVisible(bool visible)
        {
            return false;
        }

        protected override bool CoerceIsRestoreButtonVisible(bool visible)
        {
            return false;
        }

        #region IDockOperationAware Implementation

        public void HandleDockOperationStarting(DockOperation dockOperation)
        {
            LayoutItemsHelper.GetItems(this).OfType<IDockOperationAware>().ForEach(i => i.HandleDockOperationStarting(dockOperation));
        }

        public void HandleDockOperationCompleted(DockOperation dockOperation)
        {
            // Dock notifications are passed on to each child item that opts in by implementing
            // IDockOperationAware.
            LayoutItemsHelper.GetItems(this).OfType<IDockOperationAware>().ForEach(i => i.HandleDockOperationCompleted(dockOperation));
        }

        public void HandleDragging(DockItemDraggingEventArgs args)
        {
            LayoutItemsHelper.GetItems(this).OfType<IDockOperationAware>().ForEach(i => i.HandleDragging(args));
        }

        #endregion IDockOperationAware Implementation
    }
}
