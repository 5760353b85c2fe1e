/*
 * Mirrors the rail position, range and status into bindable properties. This happens at
 * construction and on each connection change through InitializeValues, and later through the
 * StatusChanged and PositionChanged events. Edits to RailPosition from the view, the step commands
 * or device events go through a reactive pipeline that rereads the rail and moves it. RailMin and
 * RailMax call SetPosition directly instead. IsRailMoving gates the move commands, and its
 * negation gates Stop. The pipeline subscription is disposed with the view model.
 */
using System;
using System.Threading.Tasks;
using EvsaLix.Rasl;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using EvsaLix.UI.ViewModels;
using EvsaLix.Syvenex.Interfaces;
using System.Threading;

namespace EvsaLix.UI.Table.ViewModels
{
    /// <summary>
    /// Rail position view model. Position edits go to the device once it is Stopped and the
    /// difference is over 0.015. Commands are enabled from IsRailMoving.
    /// </summary>
    public class RailControlViewModel : TableControlViewModel
    {
        private double _railPosition;
        /// <summary>
        /// The default step is 1. The step commands raise any step below 0.03 to 0.03.
        /// </summary>
        private double _customStepSize = 1;

        private IRail _rail;
        private RailStatus _railStatus;

        /// <summary>
        /// These bounds are filled from GetRange in InitializeValues and are used only to clamp the
        /// step commands.
        /// </summary>
        private double _railMaximum;
        private double _railMinimum;

        /// <summary>
        /// This field backs IsRailMoving.
        /// </summary>
        private bool _isRailControlAllowed;

        public RailControlViewModel(IRail rail, ISyvenexConnector connector) : base(connector)
        {
            _rail = rail;
            _rail.StatusChanged += OnStatusChanged;
            _rail.PositionChanged += OnPositionChanged;

            // The pipeline runs off the calling thread and only while connected. It reads the live
            // position and status before any move.
            this.WhenAnyValue(x => x.RailPosition)
                .Skip(1) // The value held at subscription, such as the default 0, is no user's choice.
                .ObserveOnTaskScheduler()
                .Where(_ => connector.IsConnected())
                .Subscribe(async railPosition =>
                {
                    try
                    {
                        var currentPosition = await _rail.GetPosition().ConfigureAwait(false);
                        var status = await _rail.GetStatus().ConfigureAwait(false);

                        // A tolerance of 0.015 skips tiny moves. For example, a target of 10.00
                        // against a device position of 10.01 differs by 0.01, so the rail is not
                        // moved.
                        if (status == RailStatus.Stopped &&
                            Math.Abs(railPosition - currentPosition) > 0.015)
                        {
                            // With CancellationToken.None, a move is halted only through
                            // RailStopCommand, which calls Stop on the rail.
                            await _rail.SetPosition(railPosition, CancellationToken.None).ConfigureAwait(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed read or move is logged rather than ending the process.
                        Logger.Error(ex, "Moving the rail to {RailPosition} failed", railPosition);
                    }
                })
                .DisposeWith(this);

            // IsRailMoving is true when the status is Stopped (see InitializeValues and
            // OnStatusChanged). So "isNotMoving" enables the move commands when Stopped, and Stop is
            // enabled in the opposite case.
            var isNotMoving = this.WhenAnyValue(x => x.IsRailMoving).Select(x => x).ObserveOnUIScheduler();
            // ObserveOnUIScheduler raises the canExecute changes on the UI thread for the bound
            // buttons.
            var isMoving = this.WhenAnyValue(x => x.IsRailMoving).Select(x => !x).ObserveOnUIScheduler();

            // This call is not awaited, so the properties fill in after construction finishes.
            Task.Run(async () => { await InitializeValues().ConfigureAwait(false); });

            connector.ConnectionChanged += OnConnectionChange;

            // Min and Max skip the pipeline's checks and call SetPosition directly. They can run
            // only while IsRailMoving is true, which means the status is Stopped.
            RailMinCommand = ReactiveCommand.CreateFromTask(RailMin, isNotMoving);
            RailMaxCommand = ReactiveCommand.CreateFromTask(RailMax, isNotMoving);
            RailStepBackCommand = ReactiveCommand.CreateFromTask(RailStepBack, isNotMoving);
            RailStepForwardCommand = ReactiveCommand.CreateFromTask(RailStepForward, isNotMoving);
            RailStopCommand = ReactiveCommand.CreateFromTask(RailStop, isMoving);

        }

        private void OnConnectionChange(object sender, SyvenexConnectionEventArgs e)
        {
            Task.Run(async () =>
            {
                await InitializeValues().ConfigureAwait(false);
            }).ConfigureAwait(false);
        }

        public ReactiveCommand<Unit, Unit> RailPreviousCommand { get; }
        public ReactiveCommand<Unit, Unit> RailStepBackCommand { get; }
        public ReactiveCommand<Unit, Unit> RailStopCommand { get; }
        public ReactiveCommand<Unit, Unit> RailStepForwardCommand { get; }
        public ReactiveCommand<Unit, Unit> RailNextCommand { get; }
        public ReactiveCommand<Unit, Unit> RailMinCommand { get; }
        public ReactiveCommand<Unit, Unit> RailMaxCommand { get; }

        /// <summary>
        /// Without a connection, this returns before touching any property.
        /// </summary>
        private async Task InitializeValues()
        {
            if (!Connector.IsConnected())
            {
                return;
            }
            
            var position = await _rail.GetPosition().ConfigureAwait(false);
            // Setting the position enters the pipeline, which finds the rail already there and
            // does not move it.
            RailPosition = position;

            // GetRange is synchronous. Here it refreshes the clamp bounds used by the step
            // commands.
            var (min, max) = _rail.GetRange();
            RailMaximum = max;
            RailMinimum = min;

            var status = await _rail.GetStatus().ConfigureAwait(false);
            _railStatus = status;
            
            IsRailMoving = _railStatus == RailStatus.Stopped;
        }
        public bool IsRailMoving
        {
            get => _isRailControlAllowed;
            set
            {
                UpdateProperty(ref _isRailControlAllowed, value);
            }
        }

        private void OnPositionChanged(object sender, RailPositionEventArgs e)
        {
            RailPosition = e.Position;
        }
        public double RailPosition
        {
            get => _railPosition;
            set
            {
                UpdateProperty(ref _railPosition, value);
            }
        }
        public double CustomStepSize
        {
            get => _customStepSize;
            set
            {
                UpdateProperty(ref _customStepSize, value);
            }
        }
        public double RailMinimum
        {
            get => _railMinimum;
            set
            {
                UpdateProperty(ref _railMinimum, value);
            }
        }
        public double RailMaximum
        {
            get => _railMaximum;
            set
            {
                UpdateProperty(ref _railMaximum, value);
            }
        }

        /// <summary>
        /// IsRailMoving is set before _railStatus, so the command states change first.
        /// </summary>
        private void OnStatusChanged(object sender, RailStatusEventArgs e)
        {
            IsRailMoving = e.Status == RailStatus.Stopped;
            _railStatus = e.Status;
        }
        
        /// <summary>
        /// The range is read fresh from the rail instead of from the cached RailMinimum.
        /// </summary>
        private async Task RailMin()
        {
            var (min, _) = _rail.GetRange();
            await _rail.SetPosition(min, CancellationToken.None).ConfigureAwait(false);
        }

        private async Task RailMax()
        {
            var (_, max) = _rail.GetRange();
            await _rail.SetPosition(max, CancellationToken.None).ConfigureAwait(false);
        }

        /// <summary>
        /// The step uses RailPosition, which may be a user edit the rail has not reached yet. For
        /// example, with a step of 0.01 and a position of 0.02 on a 0-based range, the step becomes
        /// 0.03 and the result -0.01 is clamped to 0.
        /// </summary>
        private async Task RailStepBack()
        {
            await Task.Run(() => 
            {
                if (_customStepSize < 0.03)
                {
                    CustomStepSize = 0.03;
                }
            
                var next = RailPosition - CustomStepSize;
                if (next < RailMinimum)
                {
                    next = RailMinimum;
                }
            
                RailPosition = next;
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// For example, with a position of 49.5, a step of 1 and a maximum of 50, the result 50.5
        /// is clamped to 50.
        /// </summary>
        private async Task RailStepForward()
        {
            await Task.Run(() => 
            {
                if (_customStepSize < 0.03)
                {
                    CustomStepSize = 0.03;
                }
            
                var next = RailPosition + CustomStepSize;
                if (next > RailMaximum)
                {
                    next = RailMaximum;
                }
            
                RailPosition = next;
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// This command is enabled when IsRailMoving is false, which means the status is anything
        /// but Stopped.
        /// </summary>
        private async Task RailStop()
        {
            await _rail.Stop().ConfigureAwait(false);
        }
    }
}
