/*
 * Binds the rail panel to the table controller. Position, limits and stop state are loaded once on
 * a worker thread, controller events update RailPosition and IsRailStopped on the UI scheduler,
 * and user changes to RailPosition are written back. The step commands change RailPosition and so
 * reach the controller only through that write-back, while the min and max commands write to the
 * controller directly. Moving commands are enabled only while the rail is stopped, and the stop
 * command only while it is moving.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using ReactiveUI;

namespace MotionUtility.UI.ViewModels
{
    public class RailControlViewModel : TableControlViewModel
    {
        private double _railPosition;
        private double _railMaximum;
        private double _railMinimum;
        private bool _isRailStopped;
        /// <summary>
        /// Starts at 1; the step commands raise anything below 0.03 to 0.03.
        /// </summary>
        private double _customStepSize = 1;

        public RailControlViewModel(ITableController tableController)
            : base(tableController)
        {
            // Both streams are derived from IsRailStopped and observed on the UI scheduler,
            // because they drive command enablement.
            var railStopped = this.WhenAnyValue(x => x.IsRailStopped).Select(x => x).ObserveOnUIScheduler();
            var railNotStopped = this.WhenAnyValue(x => x.IsRailStopped).Select(x => !x).ObserveOnUIScheduler();

            // Not awaited, so the constructor returns before the values arrive; the write-back
            // filter below still blocks values that already match the controller.
            Task.Run(() =>
            {
                InitializeValues();
            });

            // Writes a changed position to the controller only while the rail is stopped and the
            // difference exceeds 0.015. This keeps positions echoed from RailPositionChanged from
            // being sent back. The value held at subscription, no user's choice, is skipped.
            this.WhenAnyValue(x => x.RailPosition).Skip(1).ObserveOnTaskScheduler().Subscribe(async railPosition =>
            {
                var currentRailPosition = _tableController.RailPosition;
                if (_tableController.IsStopped && Math.Abs(railPosition - currentRailPosition) > 0.015)
                {
                    try
                    {
                        await Task.Run(() => _tableController.RailPosition = railPosition).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        // A failed move is logged rather than ending the process.
                        Logger.Error(ex, "Moving the rail to {RailPosition} failed", railPosition);
                    }
                }
            });

            // Controller updates set RailPosition, which the write-back then ignores because they
            // differ from the controller by 0.015 or less.
            _tableController.RailPositionChanged.ObserveOnUIScheduler().Subscribe(railPosition =>
            {
                RailPosition = railPosition;
            });

            _tableController.IsStoppedChanged.ObserveOnUIScheduler().Subscribe(isStopped =>
            {
                IsRailStopped = isStopped;
            });

            // Min and max set the controller directly, so they bypass the stopped and 0.015
            // filter; the UI then follows through RailPositionChanged.
            RailMinCommand = ReactiveCommand.CreateFromTask(async _ => await RailMin(), railStopped);
            RailMaxCommand = ReactiveCommand.CreateFromTask(async _ => await RailMax(), railStopped);
            RailStepBackCommand = ReactiveCommand.CreateFromTask(async _ => await RailStepBack(), railStopped);
            RailStepForwardCommand = ReactiveCommand.CreateFromTask(async _ => await RailStepForward(), railStopped);
            RailStopCommand = ReactiveCommand.CreateFromTask(async _ => await RailStop(), railNotStopped);
        }

        public ReactiveCommand<Unit, Unit> RailStepBackCommand { get; }

        public ReactiveCommand<Unit, Unit> RailStopCommand { get; }

        public ReactiveCommand<Unit, Unit> RailStepForwardCommand { get; }

        public ReactiveCommand<Unit, Unit> RailMinCommand { get; }

        public ReactiveCommand<Unit, Unit> RailMaxCommand { get; }

        /// <summary>
        /// When the panel is not visible, nothing is loaded and the limits stay at 0.
        /// </summary>
        private void InitializeValues()
        {
            if (!IsVisible)
            {
                return;
            }

            RailPosition = _tableController.RailPosition;
            RailMaximum = _tableController.RailMaximum;
            RailMinimum = _tableController.RailMinimum;
            IsRailStopped = _tableController.IsStopped;
        }

        public bool IsRailStopped
        {
            get => _isRailStopped;
            set => UpdateProperty(ref _isRailStopped, value);
        }

        public double RailPosition
        {
            get => _railPosition;
            set => UpdateProperty(ref _railPosition, value);
        }

        public double CustomStepSize
        {
            get => _customStepSize;
            set => UpdateProperty(ref _customStepSize, value);
        }

        public double RailMinimum
        {
            get => _railMinimum;
            set => UpdateProperty(ref _railMinimum, value);
        }

        public double RailMaximum
        {
            get => _railMaximum;
            set => UpdateProperty(ref _railMaximum, value);
        }

        private async Task RailMin()
        {
            await Task.Run(() =>
            {
                _tableController.RailPosition = _tableController.RailMinimum;
            }).ConfigureAwait(false);
        }

        private async Task RailMax()
        {
            await Task.Run(() =>
            {
                _tableController.RailPosition = _tableController.RailMaximum;
            }).ConfigureAwait(false);
        }

        private async Task RailStepBack()
        {
            await Task.Run(() =>
            {
                // The 0.03 minimum is above the 0.015 write-back threshold, so an unclamped step
                // always reaches the controller.
                if (_customStepSize < 0.03)
                {
                    CustomStepSize = 0.03;
                }

                // For example, from 10 with a step of 0.01, the step becomes 0.03 and the position
                // 9.97, which is sent. From 0.01 with a limit of 0, −0.02 is clamped to 0, and the
                // 0.01 difference is too small to send.
                var temp = RailPosition - CustomStepSize;

                if (temp < RailMinimum)
                {
                    temp = RailMinimum;
                }

                RailPosition = temp;
            }).ConfigureAwait(false);
        }

        private async Task RailStepForward()
        {
            await Task.Run(() =>
            {
                if (_customStepSize < 0.03)
                {
                    CustomStepSize = 0.03;
                }

                // For example, from 5 with a step of 1 and a maximum of 5.5, 6 is clamped to 5.5.
                var temp = RailPosition + CustomStepSize;

                if (temp > RailMaximum)
                {
                    temp = RailMaximum;
                }

                RailPosition = temp;
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// Enabled only while IsRailStopped is false.
        /// </summary>
        private async Task RailStop()
        {
            await Task.Run(() =>
            {
                _tableController.RailStop();
            }).ConfigureAwait(false);
        }
    }
}
