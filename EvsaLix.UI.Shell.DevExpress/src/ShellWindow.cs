/*
 * Runs a themed WPF window that first acts as a splash screen and then as the application shell.
 * The constructor sets State to Constructed and wires the drop, render, key and closing handlers.
 * When content first renders, State becomes Loading and ReadyForLoad is raised. UseHostProgress
 * later waits for host start-up to complete, turns the splash view into the full window, sets
 * State to Loaded and raises ReadyForInput. A close request is cancelled at first, AsyncClosing
 * subscribers may veto it, and then the window closes itself again. Every State change is copied
 * into the UI automation item status.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using EvsaLix.Composition;
using EvsaLix.UI.Configuration;
using EvsaLix.UI.Views;
using GongSolutions.Wpf.DragDrop;
using System.Reactive.Linq;

namespace EvsaLix.UI.Shell
{
    [TemplatePart( Name = "ContentHost", Type = typeof( System.Windows.Controls.ContentControl ) )]
    public partial class ShellWindow : ThemedWindow, IDispatcherProtected, IShell, IDataContextHost, IWindowCaption, ISuspendableView, IMountContainer, ISplashWindow
    {
        #region Fields

        /// <summary>
        /// Image for the window logo; it defaults to null.
        /// </summary>
        public static readonly DependencyProperty LogoProperty = DependencyProperty.Register("Logo", typeof(ImageSource), typeof(ShellWindow), new PropertyMetadata(null));

        /// <summary>
        /// Attachments that have already been attached to this window; AddAttachment uses the list
        /// to attach each instance only once.
        /// </summary>
        private readonly List<IWindowAttachment> _attachments = new List<IWindowAttachment>();
        /// <summary>
        /// The same collection instance goes to the WindowDropHandler in the constructor, and
        /// AddDropHandler adds to it after construction.
        /// </summary>
        private readonly DropTargetCollection _dropTarget = new DropTargetCollection();
        private readonly LightboxHostHandler _lightboxHandler;
        /// <summary>
        /// Lazy, so the SnapshotHelper is built on the first previewed key and not during
        /// construction.
        /// </summary>
        private readonly Lazy<SnapshotHelper> _snapShotHelper;
        private readonly SuspendHandler _suspendHandler;
        private readonly WindowTitle _windowTitle;
        /// <summary>
        /// Read-only State property that starts at Uninitialized. Only code holding this internal
        /// key can set it, and each change runs OnShellStateChanged.
        /// </summary>
        internal static readonly DependencyPropertyKey StatePropertyKey = DependencyProperty.RegisterReadOnly( "State",
            typeof(ShellState), typeof(ShellWindow), new PropertyMetadata( ShellState.Uninitialized,
                                                                                    OnShellStateChanged ) );
        /// <summary>
        /// State Dependency Property
        /// </summary>
        public static readonly DependencyProperty StateProperty = StatePropertyKey.DependencyProperty;

        /// <summary>
        /// Set to a non-zero value to suppress asynchronous shutdown handing
        /// </summary>
        private int _isClosing;

        #endregion

        public ShellWindow()
        {
            // Set before InitializeComponent, so the automation status already reads "Constructed"
            // while the XAML loads.
            State = ShellState.Constructed;

            // Must run before the lines below, because they use the named elements LightboxHost
            // and ContentHost that it creates.
            InitializeComponent();
            DataContextChanged += WhenDataContextChanges;

            StateChanged += WhenStateChanges;

            // Drops on the window are routed through the shared _dropTarget collection, with
            // LightboxHost passed as the only extra element.
            GongSolutions.Wpf.DragDrop.DragDrop.SetDropHandler(this, new WindowDropHandler(_dropTarget, new UIElement[] { LightboxHost }));

            ContentRendered += WhenContentRenders;

            _suspendHandler = new SuspendHandler();

            _windowTitle = new WindowTitle( this );

            _snapShotHelper = new Lazy<SnapshotHelper>( () => new SnapshotHelper( this, LightboxHost ) );
            // The lightbox handler needs both hosts, so it is built after InitializeComponent and
            // shares them with the snapshot helper.
            _lightboxHandler = new LightboxHostHandler( this, LightboxHost, ContentHost );

            // WhenWindowIsClosing removes itself from this event before its final Close, so that
            // Close is not intercepted again.
            Closing += WhenWindowIsClosing;
        }

        /// <summary>
        /// Shows the window view model's content, the ribbon host, as a <paramref name="contentView"/>.
        /// </summary>
        protected ShellWindow( Type contentView ) : this()
        {
            // The binding path is relative, so it resolves Content against the window's
            // DataContext, and the template creates one contentView instance to present it.
            ContentHost.SetBinding( System.Windows.Controls.ContentControl.ContentProperty, new System.Windows.Data.Binding( nameof( ViewModels.WindowViewModel.Content ) ) );
            ContentHost.ContentTemplate = new DataTemplate { VisualTree = new FrameworkElementFactory( contentView ) };
        }

        #region Properties

        /// <summary>
        /// State Property accessors
        /// </summary>
        public ShellState State
        {
            get { return (ShellState)GetValue( StateProperty ); }
            // The setter goes through StatePropertyKey because a read-only dependency property
            // cannot be set through StateProperty.
            internal set { SetValue( StatePropertyKey, value ); }
        }

        public ImageSource Logo
        {
            get { return (ImageSource)GetValue( LogoProperty ); }
            set { SetValue( LogoProperty, value ); }
        }

        Dispatcher IDispatcherProtected.Dispatcher => Dispatcher;

        ImageSource IShell.Icon
        {
            get => Icon;
            set => Icon = value;
        }

        object IDataContextHost.DataContext
        {
            get => DataContext;
            set => DataContext = value;
        }

        #endregion

        #region Methods

        public void DidMount( [NotNull] object mountedObject )
        {
            // Objects that are not ISuspendableView are ignored, so mounting any other content
            // leaves the suspend handler unchanged.
            if ( !( mountedObject is ISuspendableView view ) )
            {
                return;
            }

            _suspendHandler.HandleMount( view );
        }

        public void DidUnMount( [NotNull] object unMountedObject )
        {
            if ( !( unMountedObject is ISuspendableView view ) )
            {
                return;
            }

            _suspendHandler.HandleUnMount( view );
        }

        ShellState IShell.ShellState => State;

        /// <summary>
        /// Comparing 1 with 1 only writes when the value is already 1, so the call reads the flag
        /// atomically without changing it.
        /// </summary>
        public bool IsClosing => Interlocked.CompareExchange(ref _isClosing, 1, 1) == 1;

        public bool IsMinimized => WindowState == WindowState.Minimized;

        public bool IsMaximized => WindowState == WindowState.Maximized;

        public void AddAttachment( [NotNull] IWindowAttachment attachment )
        {
            if ( attachment == null )
            {
                throw new ArgumentNullException( nameof( attachment ) );
            }

            // The duplicate check comes before AttachToWindow, so an attachment added twice is
            // attached to the window only once.
            if ( _attachments.Contains( attachment ) )
            {
                return;
            }

            attachment.AttachToWindow( this );
            _attachments.Add( attachment );
        }


        public void AddDropHandler( [NotNull] IDropHandler dropHandler )
        {
            // A handler already in the collection is skipped; this method does not check for null.
            if ( _dropTarget.Contains( dropHandler ) )
            {
                return;
            }

            _dropTarget.Add( dropHandler );
        }

        /// <summary>
        /// Adds the accelerator's command binding, then each of its input bindings with this window
        /// as CommandTarget, so the keys run the command from the window.
        /// </summary>
        public void AddAccelerator( Accelerator accelerator )
        {
            CommandBindings.Add( accelerator.GetCommandBinding() );

            foreach ( InputBinding keyBinding in accelerator.GetInputBindings() )
            {
                keyBinding.CommandTarget = this;
                InputBindings.Add( keyBinding );
            }
        }

        public void Maximize()
        {
            WindowState = WindowState.Maximized;
        }

        public void Minimize()
        {
            WindowState = WindowState.Minimized;
        }

        private void MouseDragHandler( object sender, MouseButtonEventArgs e )
        {
            // Only a left-button press starts DragMove, because WPF's DragMove needs the left
            // button to be down.
            if ( e.ChangedButton == MouseButton.Left )
            {
                DragMove();
            }
        }

        /// <summary>
        /// Only a ShellWindow gets its automation item status updated; for any other owner
        /// the state change is ignored here.
        /// </summary>
        private static void OnShellStateChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            if ( !( d is ShellWindow instance ) )
            {
                return;
            }

            var newValue = (ShellState)e.NewValue;
            // ToString gives the enum member name, for example ShellState.Loading becomes
            // "Loading".
            AutomationProperties.SetItemStatus( instance, newValue.ToString() );
        }

        private void WhenContentRenders( object sender, EventArgs e )
        {
            // ContentRendered comes after the first render, so ReadyForLoad subscribers start
            // loading once the splash is visible.
            State = ShellState.Loading;
            ReadyForLoad?.Invoke( this, EventArgs.Empty );
        }

        private void WhenDataContextChanges( object sender, DependencyPropertyChangedEventArgs e )
        {
            InternalDataContextChange?.Invoke( this, EventArgs.Empty );
        }


        private void WhenKeyIsPreviewed( object sender, KeyEventArgs e )
        {
            if ( e.Handled )
            {
                return;
            }

            // A key is offered to the snapshot helper first and to the lightbox handler only if
            // the helper does not use it. The first handler to use it marks the event handled.
            if ( _snapShotHelper.Value.HandleSnapshotAccelerator( e.Key ) )
            {
                e.Handled = true;
                return;
            }

            if ( _lightboxHandler.HandleKey( e.Key ) )
            {
                e.Handled = true;
            }
        }


        private void WhenStateChanges( object sender, EventArgs e )
        {
            // WPF raises StateChanged for every WindowState change, so this event also fires on
            // maximize and restore.
            MinimizedStateChanged?.Invoke( this, EventArgs.Empty );
        }


        private async void WhenWindowIsClosing( object sender, System.ComponentModel.CancelEventArgs e )
        {
            // Every close request is cancelled here, and the window closes only through the
            // Dispatcher call further down.
            e.Cancel = true;

            // Exchange sets the flag and returns its old value. If a close is already pending, the
            // repeat request stays cancelled and nothing else runs.
            if ( Interlocked.Exchange( ref _isClosing, 1 ) != 0 )
            {
                return;
            }

            try
            {
                // Give other handlers a chance to cancel in a non-reentrant way
                await Task.Yield();

                var eventArgs = new AsyncCancelEventArgs();
                AsyncClosing?.Invoke( this, eventArgs );
                // ConfigureAwait(false) means the code after this await may run on a pool thread,
                // so Close is sent back through the Dispatcher below.
                await eventArgs.WaitForHandlers().ConfigureAwait( false );

                if ( eventArgs.Cancel )
                {
                    return;
                }

                // Unsubscribing first lets the Close below go through instead of being cancelled
                // again here.
                Closing -= WhenWindowIsClosing;

                await Dispatcher.InvokeAsync( Close );
            }
            finally
            {
                // The flag is cleared on veto, on success and on exception, so a cancelled close
                // can be requested again.
                Interlocked.Exchange( ref _isClosing, 0 );
            }
        }
        
        /// <summary>
        /// Private backing events, exposed only through the explicit IShell and IDataContextHost
        /// events below.
        /// </summary>
        private event AsyncCancelEventHandler AsyncClosing;
        private event EventHandler InternalDataContextChange;

        public event EventHandler MinimizedStateChanged;

        public event EventHandler ReadyForLoad;

        event AsyncCancelEventHandler IShell.Closing
        {
            add => AsyncClosing += value;
            remove => AsyncClosing -= value;
        }

        event EventHandler IDataContextHost.DataContextChanged
        {
            add => InternalDataContextChange += value;
            remove => InternalDataContextChange -= value;
        }

        event EventHandler IShell.Closed
        {
            add => Closed += value;
            remove => Closed -= value;
        }

        #endregion

        public void SetTitle( string title )
        {
            _windowTitle.SetTitle( title );
        }

        public string Caption => _windowTitle.Caption;

        public void SetCaption( string caption )
        {
            _windowTitle.SetCaption( caption );
        }

        void IShell.BringToFront()
        {
            // Only a minimized window is restored to Normal; a maximized window keeps its state
            // before Activate.
            if ( WindowState == WindowState.Minimized )
            {
                WindowState = WindowState.Normal;
            }

            Activate();
        }
        public event EventHandler BroughtToFront
        {
            // Forwards to Window.Activated, so it fires on any activation of the window and not
            // only after BringToFront.
            add => Activated += value;
            remove => Activated -= value;
        }

        public event EventHandler ReadyForInput;

        void IShell.Close()
        {
            Close();
        }

        void IShell.Show()
        {
            Show();
        }

        void ISplashWindow.Close()
        {
            // Does not close the window. It swaps the splash view for the content, resets the
            // progress to 0 and shows the window in the taskbar.
            ContentHost.Visibility = Visibility.Visible;
            LoadingProgressBorder.Visibility = Visibility.Collapsed;
            LoadingProgressIndicator.Progress = 0;

            Visibility = Visibility.Visible;
            ShowInTaskbar = true;

            // A window with ResizeMode.NoResize gets only the Close and Minimize buttons.
            ControlBoxButtonSet = (ResizeMode == ResizeMode.NoResize)
                ? ControlBoxButtons.Close | ControlBoxButtons.Minimize // hide maximize button if window is not sizable
                : ControlBoxButtons.Close | ControlBoxButtons.MaximizeRestore | ControlBoxButtons.Minimize;
        }

        void ISplashWindow.Show()
        {
            Show();
        }

        public void UseHostProgress( IHostStartProgress hostStartProgress )
        {
            // StartWith feeds in the current progress, so progress that is already complete fires
            // at once. Take(1) limits the switch to one run.
            hostStartProgress.ProgressChanged.StartWith( hostStartProgress.Progress )
                             .Where( p => p.IsComplete )
                             .Take( 1 )
                             .Subscribe( _ => Dispatcher.Invoke( () =>
                            {
                                // Runs at ApplicationIdle priority after pending UI work. It exits
                                // if State is already Loaded, so the splash switch is not
                                // repeated.
                                if ( State == ShellState.Loaded )
                                {
                                    return;
                                }

                                (this as ISplashWindow).Close();
                                // The window reads its own placement and applies it again with the
                                // Show command once the splash view is closed.
                                var placement = WindowPlacement.FromWindow( this );
                                placement.ShowCommand = ShowWindowCommand.Show;
                                placement.RestoreTo( this );

                                // State is set to Loaded before ReadyForInput, so subscribers
                                // already see Loaded.
                                State = ShellState.Loaded;
                                ReadyForInput?.Invoke( this, EventArgs.Empty );
                            }, DispatcherPriority.ApplicationIdle ) );
        }

        public void SuspendLayout()
        {
            // Suspend and Resume are both passed to the same SuspendHandler that DidMount and
            // DidUnMount feed.
            _suspendHandler.Suspend();
        }

        public void ResumeLayout()
        {
            _suspendHandler.Resume();
        }
    }
}
