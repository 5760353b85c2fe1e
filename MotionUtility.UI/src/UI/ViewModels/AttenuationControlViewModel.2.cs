/*
 * Presents the attenuation as a value from 0 to 100 with step-back and step-forward commands, and
 * syncs it both ways with the table controller. Controller events set CurrentAttenuation and
 * IsAttenuationAllowed. Any later change of CurrentAttenuation, whether from the user, the
 * controller or a step command, passes through one write-back subscription. That subscription
 * sends the value to the controller on the thread pool only when it is needed. Values are reloaded
 * from the controller whenever the view becomes visible.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;

using EvsaLix.UI.Extensions;

using ReactiveUI;

namespace MotionUtility.UI.ViewModels
{
    public class AttenuationControlViewModel : TableControlViewModel
    {
        private readonly ITableController _tableController;
        private double _attenuation;
        private double _stepSize;
        private bool _isAttenuationAllowed;
        public ReactiveCommand<Unit, Unit> AttenuationStepBackCommand { get; }
        public ReactiveCommand<Unit, Unit> AttenuationStepForwardCommand { get; }
        public AttenuationControlViewModel(
            ITableController tableController) : base(tableController)
        {
            // IsAttenuationAllowed is false while the controller reports that it is attenuating,
            // and true otherwise.
            tableController.IsAttenuatingChange.Subscribe(attenuation =>
            {
                this.IsAttenuationAllowed = !attenuation;
            });

            tableController.AttenuationChanged.Subscribe(attenuation =>
            {
                this.CurrentAttenuation = attenuation;
            });

            this.WhenAnyValue(x => x.CurrentAttenuation)
              .Skip(1) // The value held at subscription, such as the default 0, is no user's choice.
              .ObserveOnTaskScheduler()
              .Subscribe(async attenuation =>
              {
                  // Controller events also arrive here. The 0.001 tolerance stops an echo: if the
                  // controller reports 42.0, t is 42.0 and nothing is written. A user value of 50
                  // against 42.0 differs by 8, so it is written. No write is issued while the
                  // controller is attenuating.
                  var t = tableController.Attenuation;
                  if (!tableController.IsAttenuating && Math.Abs(attenuation - t) > .001)
                  {
                      try
                      {
                          await (Task.Run(() => tableController.Attenuation = attenuation)).ConfigureAwait(false);
                      }
                      catch (Exception ex)
                      {
                          // A failed write is logged rather than ending the process; the next
                          // change tries again.
                          Logger.Error(ex, "Setting the attenuation to {Attenuation} failed", attenuation);
                      }
                  }
              });

            // The default step is 5, so from 3 a step back gives -2, which is clamped to 0.
            this.CustomStepSize = 5;


            this.AttenuationStepBackCommand = ReactiveCommand.CreateFromTask(StepBack);
            this.AttenuationStepForwardCommand = ReactiveCommand.CreateFromTask(StepForward);
            // This must be assigned before the visibility subscription below. WhenAnyValue emits
            // the current IsVisible, which starts true, at once, and InitializeValues then reads
            // _tableController.
            this._tableController = tableController;

            this.WhenAnyValue(x=>x.IsVisible)
                .Where(isVisible=> isVisible)
                .Subscribe(_=>
                {
                    InitializeValues();
                });

        }

        private void InitializeValues()
        {
            if (IsVisible)
            {
                // The value loaded here reaches the write-back subscription, but it equals the
                // controller's value, so the tolerance check skips the write.
                CurrentAttenuation = _tableController.Attenuation;
                IsAttenuationAllowed = !_tableController.IsAttenuating;
            }
        }
        /// <summary>
        /// StepBack and StepForward clamp to these bounds: 98 plus a step of 5 gives 103, which
        /// becomes 100.
        /// </summary>
        static public double AttenuationMinimum { get => 0; }
        static public double AttenuationMaximum { get => 100; }

        async Task StepBack()
        {
            await (Task.Run(() =>
            {
                // A step below 1, including zero or a negative value, is raised to 1 before use.
                // The step therefore always moves the value in the button's direction.
                if (_stepSize < 1)
                {
                    this.CustomStepSize = 1;
                }
                var t = _attenuation - _stepSize;
                if (t < AttenuationMinimum)
                {
                    t = AttenuationMinimum;
                }

                // Setting the property, and not the controller, lets the write-back subscription
                // decide whether the value is sent.
                this.CurrentAttenuation = t;
            })).ConfigureAwait(false);
        }

        async Task StepForward()
        {
            await (Task.Run(() =>
            {
                if (_stepSize < 1)
                {
                    this.CustomStepSize = 1;
                }
                var t = _attenuation + _stepSize;
                if (t > AttenuationMaximum)
                {
                    t = AttenuationMaximum;
                }

                this.CurrentAttenuation = t;
            })).ConfigureAwait(false);
        }

        public double CurrentAttenuation
        {
            get { return _attenuation; }
            set { UpdateProperty(ref _attenuation, value); }
        }

        public double CustomStepSize
        {
            get { return _stepSize; }
            set { UpdateProperty(ref _stepSize, value); }
        }

        public bool IsAttenuationAllowed
        {
            get { return _isAttenuationAllowed; }
            set { UpdateProperty(ref _isAttenuationAllowed, value); }
        }
    }
}
