/*
 * Binds the attenuation panel to the table controller in both directions. Controller events set
 * CurrentAttenuation and IsAttenuationAllowed, and user changes to CurrentAttenuation are written
 * back on a task scheduler. The step commands move the value by CustomStepSize within 0 to 100.
 * Values are reloaded each time IsVisible becomes true.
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
    public class AttenuationControlViewModel : TableControlViewModel
    {
        private double _attenuation;
        private double _stepSize;
        private bool _isAttenuationAllowed;

        public AttenuationControlViewModel(ITableController tableController)
            : base(tableController)
        {
            // The control is disabled while the controller reports that it is attenuating.
            _tableController.IsAttenuatingChange.Subscribe(attenuation =>
            {
                IsAttenuationAllowed = !attenuation;
            });

            _tableController.AttenuationChanged.Subscribe(attenuation =>
            {
                CurrentAttenuation = attenuation;
            });

            // Sends UI changes to the controller off the UI thread. It is skipped while
            // attenuating, or when the values differ by 1e-3 or less, so values echoed from
            // AttenuationChanged are not written back. The value held at subscription, no user's
            // choice, is skipped.
            this.WhenAnyValue(x => x.CurrentAttenuation).Skip(1).ObserveOnTaskScheduler().Subscribe(async attenuation =>
            {
                var currentAttenuation = _tableController.Attenuation;
                if (!_tableController.IsAttenuating && Math.Abs(attenuation - currentAttenuation) > 1e-3)
                {
                    try
                    {
                        await Task.Run(() => tableController.Attenuation = attenuation).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        // A failed write is logged rather than ending the process; the next change
                        // tries again.
                        Logger.Error(ex, "Setting the attenuation to {Attenuation} failed", attenuation);
                    }
                }
            });

            // Sets the default step before the commands exist, so the first step moves by 5.
            CustomStepSize = 5;

            AttenuationStepBackCommand = ReactiveCommand.CreateFromTask(StepBack);
            AttenuationStepForwardCommand = ReactiveCommand.CreateFromTask(StepForward);

            // WhenAnyValue emits the current value on subscription, so with IsVisible already true
            // (the base default), InitializeValues runs here during construction.
            this.WhenAnyValue(x => x.IsVisible).Where(isVisible => isVisible).Subscribe(_ =>
            {
                InitializeValues();
            });
        }

        public ReactiveCommand<Unit, Unit> AttenuationStepBackCommand { get; }

        public ReactiveCommand<Unit, Unit> AttenuationStepForwardCommand { get; }

        private void InitializeValues()
        {
            if (IsVisible)
            {
                CurrentAttenuation = _tableController.Attenuation;
                IsAttenuationAllowed = !_tableController.IsAttenuating;
            }
        }

        private async Task StepBack()
        {
            await Task.Run(() =>
            {
                // A step below 1 is raised to 1 through the property, so the bound step field
                // shows the correction.
                if (_stepSize < 1)
                {
                    CustomStepSize = 1;
                }

                // For example, at 3 with a step of 5, 3 − 5 = −2 is clamped to 0; the new value
                // goes through CurrentAttenuation and so through the write-back filter.
                var temp = _attenuation - _stepSize;

                if (temp < AttenuationControlViewModel.AttenuationMinimum)
                {
                    temp = AttenuationControlViewModel.AttenuationMinimum;
                }

                CurrentAttenuation = temp;
            }).ConfigureAwait(false);
        }

        private async Task StepForward()
        {
            await Task.Run(() =>
            {
                if (_stepSize < 1)
                {
                    CustomStepSize = 1;
                }

                // For example, at 98 with a step of 5, 98 + 5 = 103 is clamped to 100.
                var temp = _attenuation + _stepSize;

                if (temp > AttenuationControlViewModel.AttenuationMaximum)
                {
                    temp = AttenuationControlViewModel.AttenuationMaximum;
                }

                CurrentAttenuation = temp;
            }).ConfigureAwait(false);
        }

        /// <summary>
        /// The setter does not clamp, so only the step commands keep the value within
        /// AttenuationMinimum and AttenuationMaximum.
        /// </summary>
        public double CurrentAttenuation
        {
            get => _attenuation;
            set => UpdateProperty(ref _attenuation, value);
        }

        public double CustomStepSize
        {
            get => _stepSize;
            set => UpdateProperty(ref _stepSize, value);
        }

        public bool IsAttenuationAllowed
        {
            get => _isAttenuationAllowed;
            set => UpdateProperty(ref _isAttenuationAllowed, value);
        }

        public static double AttenuationMinimum => 0;

        public static double AttenuationMaximum => 100;
    }
}
