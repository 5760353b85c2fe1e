/*
 * Mirrors the device into CurrentAttenuation and IsAttenuationAllowed through device events and
 * InitializeValues. Every change to CurrentAttenuation, whether from the view, the step commands
 * or those same device events, passes one reactive pipeline that rereads the device before
 * writing. Because device updates also run through that pipeline, the reread comparison is what
 * keeps the view model from sending back a value the device already holds. Values are loaded on a
 * background task at construction and again on each connection change.
 */
using System;
using System.Threading.Tasks;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using EvsaLix.Rasl;
using EvsaLix.Syvenex.Interfaces;

namespace EvsaLix.UI.Table.ViewModels
{
    /// <summary>
    /// Keeps the attenuator percentage in two-way sync with the device. Device events update the
    /// properties, and user changes are written back only when the device is Stopped.
    /// </summary>
    public class AttenuationControlViewModel : TableControlViewModel
    {
        private readonly IAttenuator _attenuator;
        private double _attenuation;
        private double _stepSize;
        private bool _isAttenuationAllowed;

        public AttenuationControlViewModel(IAttenuator attenuator, ISyvenexConnector connector) : base(connector)
        {
            _attenuator = attenuator;

            _attenuator.AttenuationChanged += OnAttenuationChanged;
            _attenuator.StatusChanged += OnStatusChanged;

            // The pipeline runs off the calling thread and only while connected. The attenuation
            // and status are read fresh on every change instead of trusting the cached fields.
            this.WhenAnyValue(x => x.CurrentAttenuation)
                .Skip(1) // The value held at subscription, such as the default 0, is no user's choice.
                .ObserveOnTaskScheduler()
                .Where(_ => connector.IsConnected())
                .Subscribe(async attenuation =>
                {
                    try
                    {
                        var deviceAttenuation = await _attenuator.GetPercentage().ConfigureAwait(false);
                        var status = await _attenuator.GetStatus().ConfigureAwait(false);

                        // A tolerance of 0.001 absorbs rounding. For example, a requested 40
                        // against a device value of 40.0005 differs by 0.0005, so nothing is
                        // written.
                        if (status == AttenuatorStatus.Stopped &&
                            Math.Abs(attenuation - deviceAttenuation) > 0.001)
                        {
                            await _attenuator.SetPercentage(attenuation).ConfigureAwait(false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed read or write is logged rather than ending the process.
                        Logger.Error(ex, "Setting the attenuation to {Attenuation} failed", attenuation);
                    }
                });

            // This call is not awaited, so the constructor returns before the device answers. The
            // values arrive later through the property setters.
            Task.Run(async () => { await InitializeValues().ConfigureAwait(false); });
            // The default step is 5 percent. StepBack and StepForward raise any step below 1 to 1.
            CustomStepSize = 5;

            // This handler fires alongside the base class handler that sets IsVisible. It reloads
            // on every event, but InitializeValues does nothing when disconnected.
            Connector.ConnectionChanged += (_, e) =>
            {
                Task.Run(async () =>
                {
                    await InitializeValues().ConfigureAwait(false);
                });
            };

            AttenuationStepBackCommand = ReactiveCommand.CreateFromTask(StepBack);
            AttenuationStepForwardCommand = ReactiveCommand.CreateFromTask(StepForward);
        }

        /// <summary>
        /// When disconnected, the current values are left unchanged. Setting CurrentAttenuation
        /// here enters the pipeline, which finds the device already at that value and writes
        /// nothing unless it changed in between.
        /// </summary>
        private async Task InitializeValues()
        {
            if (Connector.IsConnected())
            {
                var attenuation = await _attenuator.GetPercentage().ConfigureAwait(false);
                CurrentAttenuation = attenuation;
                
                var status = await _attenuator.GetStatus().ConfigureAwait(false);
                IsAttenuationAllowed = status == AttenuatorStatus.Stopped;
            }
        }

        public ReactiveCommand<Unit, Unit> AttenuationStepBackCommand { get; }
        public ReactiveCommand<Unit, Unit> AttenuationStepForwardCommand { get; }

        private async Task StepBack()
        {
            await Task.Run(() => 
            {
                // The raise is written through the property, so the view shows 1 as well. For
                // example, with a step of 0.5 and attenuation at 99.5, the step becomes 1, and
                // StepForward gives 100.5, which is clamped to 100.
                if (_stepSize < 1)
                {
                    CustomStepSize = 1;
                }
            
                // This reads _stepSize after the raise above. For example, with attenuation 3 and
                // step 5, the result is -2, which is clamped to 0.
                var next = _attenuation - _stepSize;
                if (next < AttenuationMinimum)
                {
                    next = AttenuationMinimum;
                }
            
                // The command only changes the property. The device write happens in the pipeline,
                // and only if the status is Stopped.
                CurrentAttenuation = next;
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
            
                var next = _attenuation + _stepSize;
                if (next > AttenuationMaximum)
                {
                    next = AttenuationMaximum;
                }
            
                CurrentAttenuation = next;
            }).ConfigureAwait(false);
        }

        public double CurrentAttenuation
        {
            get => _attenuation;
            set
            {
                UpdateProperty(ref _attenuation, value);
            }
        }

        public double CustomStepSize
        {
            get => _stepSize;
            set
            {
                UpdateProperty(ref _stepSize, value);
            }
        }

        public bool IsAttenuationAllowed
        {
            get => _isAttenuationAllowed;
            set
            {
                UpdateProperty(ref _isAttenuationAllowed, value);
            }
        }

        /// <summary>
        /// These bounds are applied only by the step commands. The CurrentAttenuation setter itself
        /// does not clamp values from the view or the device.
        /// </summary>
        public static double AttenuationMinimum => 0;
        public static double AttenuationMaximum => 100;

        /// <summary>
        /// Writing is allowed only in the Stopped status.
        /// </summary>
        private void OnStatusChanged(object sender, AttenuatorStatusEventArgs e)
        {
            IsAttenuationAllowed = e.Status == AttenuatorStatus.Stopped;
        }
        /// <summary>
        /// The new value passes the pipeline, but the reread finds the device at the same value, so
        /// nothing is written back.
        /// </summary>
        private void OnAttenuationChanged(object sender, AttenuatorPercentageEventArgs e)
        {
            CurrentAttenuation = e.Percentage;
        }
    }
}
