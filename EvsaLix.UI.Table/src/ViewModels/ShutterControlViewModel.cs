/*
 * Mirrors the shutter state into CurrentShutterState and IsShutterControlAllowed. This happens
 * through InitializeValues at construction and on each connection change, and through the
 * StateChanged event. ToggleShutterCommand is enabled only while the state is Open or Closed. When
 * run, the command rereads the device state instead of trusting the cached value, so the choice
 * between Open and Close rests on what the device reports at that moment. Any other state leaves
 * the shutter untouched.
 */
using System;
using System.Threading.Tasks;
using EvsaLix.Rasl;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using EvsaLix.Syvenex.Interfaces;

namespace EvsaLix.UI.Table.ViewModels
{
    public class ShutterControlViewModel : TableControlViewModel
    {
        private IShutter _shutter;
        
        private bool _isShutterControlAllowed;
        
        private ShutterState _shutterState;
        
        public ShutterControlViewModel(IShutter shutter, ISyvenexConnector connector) : base(connector)
        {
            _shutter = shutter;
            _shutter.StateChanged += OnShutterChange;

            // The name isNotMoving passes IsShutterControlAllowed through unchanged, on the UI
            // scheduler, as the command's canExecute.
            var isNotMoving = this.WhenAnyValue(x => x.IsShutterControlAllowed).Select(x => x).ObserveOnUIScheduler();
            ToggleShutterCommand = ReactiveCommand.CreateFromTask(ToggleShutter, isNotMoving);

            // This call is not awaited, so the state arrives after construction finishes.
            Task.Run(async () => { await InitializeValues().ConfigureAwait(false);});

            connector.ConnectionChanged += OnConnectionChange;
        }

        private void OnConnectionChange(object sender, SyvenexConnectionEventArgs e)
        {
            Task.Run(async () =>
            {
                await InitializeValues().ConfigureAwait(false);
            }).ConfigureAwait(false);
        }

        private async Task InitializeValues()
        {
            // Unlike the other control view models, this one does not check IsConnected before
            // reading.
            var status = await _shutter.GetState().ConfigureAwait(false);
            CurrentShutterState = status;
            // Only Open and Closed are allowed in order to sucessfully open and close the shutter
            IsShutterControlAllowed = CurrentShutterState == ShutterState.Closed || CurrentShutterState == ShutterState.Open;
        }

        private void OnShutterChange(object sender, ShutterStateChangedEventArgs e)
        {
            CurrentShutterState = e.State;
            // Enables or disables shutter commands depending on what the state is.
            IsShutterControlAllowed = e.State == ShutterState.Closed || e.State == ShutterState.Open;
        }

        public bool IsShutterControlAllowed
        {
            get => _isShutterControlAllowed;
            set
            {
                UpdateProperty(ref _isShutterControlAllowed, value);
            }
        }

        public ShutterState CurrentShutterState
        {
            get => _shutterState;
            set
            {
                UpdateProperty(ref _shutterState, value);
            }
        }
        public ReactiveCommand<Unit, Unit> ToggleShutterCommand { get; }

        // Using a command to do the toggling of the shutter open/close.
        private async Task ToggleShutter()
        {
            // Check the current shutter state and then set the command to do the opposite.
            var state = await _shutter.GetState().ConfigureAwait(false);
            // Both tests use the state read before any call, so a Closed shutter is only opened
            // and is never closed again within the same run.
            if (state == ShutterState.Closed)
            {
                await _shutter.Open().ConfigureAwait(false);
            }
            if (state == ShutterState.Open)
            {
                await _shutter.Close().ConfigureAwait(false);
            }
        }
    }
}
