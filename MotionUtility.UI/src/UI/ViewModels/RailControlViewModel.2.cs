/*
 * Mirrors the rail's position, limits and stopped state from the table controller, and turns
 * changes of RailPosition into rail moves. Controller events update RailPosition and IsRailStopped
 * on the UI scheduler. Every later change of RailPosition is checked by one write-back
 * subscription, which moves the rail on the thread pool only when the rail is stopped and the
 * target differs enough. The min, max and step commands can run only while the rail is stopped,
 * and the stop command only while it is moving. Step commands set RailPosition and rely on the
 * write-back, whereas min and max write the controller directly.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;

using EvsaLix.Client;
using EvsaLix.UI.Extensions;
using EvsaLix.UI.ViewModels;

using M2.Interfaces.TableControl;

using ReactiveUI;

namespace MotionUtility.UI.ViewModels
{
    public class RailControlViewModel : TableControlViewModel
    {
        private double _railPosition;
        private ITableController _tableControl;
        private double _railMaximum;
        private double _railMinimum;
        private bool _isRailStopped;
        private double _customStepSize = 1;

        public RailControlViewModel(ITableController tableController) : base(tableController)
        {
            this._tableControl = tableController;

            // Both observables come from IsRailStopped, one as it is and one negated. They are
            // moved to the UI scheduler because they feed the commands' can-execute state.
            var rsChangePositionValid = this.WhenAnyValue(x => x.IsRailStopped).Select(x => x).ObserveOnUIScheduler();
            var rsChangeStopValid = this.WhenAnyValue(x => x.IsRailStopped).Select(x => !x).ObserveOnUIScheduler();

            // The first read of the controller runs on the thread pool, so the constructor does
            // not wait for it. This is the only call to InitializeValues shown, and it does
            // nothing if IsVisible is already false.
            Task.Run(() =>
            {
                InitializeValues();
            });

            this.WhenAnyValue(x => x.RailPosition)
                .Skip(1) // The value held at subscription, such as the default 0, is no user's choice.
                .ObserveOnTaskScheduler()
               .Subscribe(async railPosition =>
               {
                   // A controller at 10.000 with a user value of 10.010 differs by 0.010, which is
                   // within 0.015, so nothing moves. A value of 10.020 triggers a move. While the
                   // rail moves, IsStopped is false and no new target is sent.
                   var t = tableController.RailPosition;
                   if (tableController.IsStopped && Math.Abs(railPosition - t) > .015)
                   {
                       try
                       {
                           await (Task.Run(() => tableController.RailPosition = railPosition)).ConfigureAwait(false);
                       }
                       catch (Exception ex)
                       {
                           // A failed move is logged rather than ending the process.
                           Logger.Error(ex, "Moving the rail to {RailPosition} failed", railPosition);
                       }
                   }
               });


            // Controller-reported positions also pass through the write-back subscription. The
            // tolerance, together with the stopped check, keeps them from being sent back.
            tableController.RailPositionChanged.ObserveOnUIScheduler().Subscribe(railPosition =>
            {
                this.RailPosition = railPosition;
            });

            tableController.IsStoppedChanged.ObserveOnUIScheduler().Subscribe(isStopped =>
            {
                this.IsRailStopped = isStopped;
            });

            // RailMin and RailMax write the controller's own limits, not the RailMinimum and
            // RailMaximum values cached in this view model.
            RailMinCommand = ReactiveCommand.Create(RailMin, rsChangePositionValid);
            RailMaxCommand = ReactiveCommand.Create(RailMax, rsChangePositionValid);
            RailStepBackCommand = ReactiveCommand.CreateFromTask(RailStepBack, rsChangePositionValid);
            RailStepForwardCommand = ReactiveCommand.CreateFromTask(RailStepForward, rsChangePositionValid);
            RailStopCommand = ReactiveCommand.Create(RailStop, rsChangeStopValid);
        }

        public ReactiveCommand<Unit, Unit> RailPreviousCommand { get; }


        public ReactiveCommand<Unit, Unit> RailStepBackCommand { get; }
        public ReactiveCommand<Unit, Unit> RailStopCommand { get; }
        public ReactiveCommand<Unit, Unit> RailStepForwardCommand { get; }
        public ReactiveCommand<Unit, Unit> RailNextCommand { get;}
        public ReactiveCommand<Unit, Unit> RailMinCommand { get; }
        public ReactiveCommand<Unit, Unit> RailMaxCommand { get; }

        private void InitializeValues()
        {
            if (!IsVisible) { return; }

            RailPosition = _tableControl.RailPosition;
            RailMaximum = _tableControl.RailMaximum;
            RailMinimum = _tableControl.RailMinimum;
            IsRailStopped = _tableControl.IsStopped;

        }

        public bool IsRailStopped
        {
            get { return _isRailStopped; }
            set { UpdateProperty(ref _isRailStopped, value); }
        }
        public double RailPosition
        {
            get { return _railPosition; }
            set { UpdateProperty(ref _railPosition, value); }
        }

        public double CustomStepSize
        {
            get { return _customStepSize; }
            set { UpdateProperty(ref _customStepSize, value); }
        }

        public double RailMinimum
        {
            get { return _railMinimum; }
            set { UpdateProperty(ref _railMinimum, value); }
        }
        public double RailMaximum
        {
            get { return _railMaximum; }
            set { UpdateProperty(ref _railMaximum, value); }
        }
        void RailMin()
        {
            _tableControl.RailPosition = _tableControl.RailMinimum;
        }

        void RailMax()
        {
            _tableControl.RailPosition = _tableControl.RailMaximum;
        }

        async Task RailStepBack()
        {
            await (Task.Run(() =>
            {
                
                // A step below 0.03 is raised to 0.03 before use. With a position of 0.5, a step
                // of 1 and a minimum of 0, t is -0.5 and is clamped to 0.
                if (_customStepSize < .03)
                {
                    this.CustomStepSize = .03;
                }
                var t = RailPosition - CustomStepSize;
                // The cached limits are 0 until InitializeValues has loaded them from the
                // controller.
                if (t < RailMinimum)
                {
                    t = RailMinimum;
                }
                // Setting RailPosition does not move the rail directly; the write-back
                // subscription does so if the rail is stopped.
                RailPosition = t;

                
            })).ConfigureAwait(false);

        }

        async Task RailStepForward()
        {
            await (Task.Run(() =>
                {
                    if (_customStepSize < .03)
                    {
                        this.CustomStepSize = .03;
                    }
                    // With a maximum of 50 and a position of 49.5, a step of 1 gives 50.5, which
                    // is clamped to 50.
                    var t = RailPosition + CustomStepSize;
                    if (t > RailMaximum)
                    {
                        t = RailMaximum;
                    }
                   
                    RailPosition = t;

                    
                })).ConfigureAwait(false);
        }

        void RailStop()
        {
            _tableControl.RailStop();
        }

    }
}
