/*
 * Represents one step of a stepper. It switches among the Active, InactivePending and
 * InactiveCompleted visual states from IsActive and IsComplete, tells its parent Stepper when it
 * becomes active or complete, and raises Closed when it stops being active. OnApplyTemplate builds
 * the observable behind Closed, OnLoaded subscribes to it and OnUnloaded disposes that
 * subscription. The template must therefore be applied before Loaded runs. Closed follows IsActive
 * turning false directly, unless the template's inactive states carry storyboards, in which case
 * their completion while inactive drives it.
 */
using System; 
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using ReactiveUI;

namespace EvsaLix.UI.Controls
{
    [TemplateVisualState(GroupName = StepperStatesGroupName, Name = ActiveStateName)]
    [TemplateVisualState(GroupName = StepperStatesGroupName, Name = InactivePendingStateName)]
    [TemplateVisualState(GroupName = StepperStatesGroupName, Name = InactiveCompletedStateName)]
    public class StepperItem : ContentControl
    {
        private const string StepperStatesGroupName = "StepperStates";
        private const string ActiveStateName = "Active";
        private const string InactivePendingStateName = "InactivePending";
        private const string InactiveCompletedStateName = "InactiveCompleted";
        public static readonly DependencyProperty StepNameProperty = DependencyProperty.Register("StepName", typeof(string), typeof(StepperItem), new PropertyMetadata(null));
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register("IsActive", typeof(bool), typeof(StepperItem), new PropertyMetadata(false, new PropertyChangedCallback(OnIsActiveChanged)));
        public static readonly DependencyProperty IsCompleteProperty = DependencyProperty.Register("IsComplete", typeof(bool), typeof(StepperItem), new PropertyMetadata(false, new PropertyChangedCallback(OnIsCompleteChanged)));
        public static readonly DependencyProperty FooterTemplateProperty = DependencyProperty.Register("FooterTemplate", typeof(ControlTemplate), typeof(StepperItem), new PropertyMetadata(null));
        /// <summary>
        /// The keys stay internal, so only code in this assembly can set StepNumber and IsLastStep;
        /// the public properties below are read-only.
        /// </summary>
        internal static readonly DependencyPropertyKey StepNumberPropertyKey = DependencyProperty.RegisterReadOnly("StepNumber", typeof(int), typeof(StepperItem), new PropertyMetadata(0));
        internal static readonly DependencyPropertyKey IsLastStepPropertyKey = DependencyProperty.RegisterReadOnly("IsLastStep", typeof(bool), typeof(StepperItem), new PropertyMetadata(false));
        public static readonly DependencyProperty StepNumberProperty = StepNumberPropertyKey.DependencyProperty;
        public static readonly DependencyProperty IsLastStepProperty = IsLastStepPropertyKey.DependencyProperty;

        /// <summary>
        /// Rebuilt on every template application; a subscription made earlier keeps listening to
        /// the instance it subscribed to until Unloaded disposes it.
        /// </summary>
        private IObservable<Unit>? _closedObservable;
        private IDisposable? _closedSubscription;



        /// <summary>
        /// Must be set before IsActive or IsComplete turns true, because both change callbacks call
        /// straight into it.
        /// </summary>
        internal Stepper ParentStepper { get; set; }

        public string StepName
        {
            get
            {
                return (string)GetValue(StepNameProperty);
            }
            set
            {
                SetValue(StepNameProperty, value);
            }
        }
        public bool IsActive
        {
            get
            {
                return (bool)GetValue(IsActiveProperty);
            }
            set
            {
                SetValue(IsActiveProperty, value);
            }
        }
        public bool IsComplete
        {
            get
            {
                return (bool)GetValue(IsCompleteProperty);
            }
            set
            {
                SetValue(IsCompleteProperty, value);
            }
        }
        public ControlTemplate FooterTemplate
        {
            get
            {
                return (ControlTemplate)GetValue(FooterTemplateProperty);
            }
            set
            {
                SetValue(FooterTemplateProperty, value);
            }
        }
        public int StepNumber
        {
            get
            {
                return (int)GetValue(StepNumberProperty);
            }
        }
        public bool IsLastStep
        {
            get
            {
                return (bool)GetValue(IsLastStepProperty);
            }
        }


        public event EventHandler? Closed;

        static StepperItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(StepperItem), new FrameworkPropertyMetadata(typeof(StepperItem)));
        }

        public StepperItem()
        {
            Loaded += OnLoaded;

            Unloaded += OnUnloaded;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            BuildObservables();
            // No transitions here, so the state for the current flags appears at once when the
            // template loads instead of animating in.
            UpdateVisualState(useTransitions: false);
        }

        private void BuildObservables()
        {
            // Fallback source: WhenAny reports IsActive values and the filter keeps only false
            // ones, so Closed follows deactivation directly.
            _closedObservable = this
                .WhenAny(x => x.IsActive, x => x.Value)
                .Where(v => !v)
                .Select(_ => Unit.Default);

            // The visual state groups are declared on the template root, which is the control's
            // single visual child.
            if (GetVisualChild(0) is FrameworkElement child)
            {
                var states = VisualStateManager.GetVisualStateGroups(child)?.OfType<VisualStateGroup>()
                    .FirstOrDefault(g => g.Name == StepperStatesGroupName)
                    ?.States.OfType<VisualState>().ToList();
                var inactiveCompletedState = states?.FirstOrDefault(s => s.Name == InactiveCompletedStateName);
                var inactivePendingState = states?.FirstOrDefault(s => s.Name == InactivePendingStateName);

                // A storyboard on InactiveCompleted replaces the fallback, so Closed waits until
                // that animation finishes rather than firing when IsActive changes.
                if (inactiveCompletedState?.Storyboard != null)
                {
                    _closedObservable = Observable
                        .FromEventPattern(
                            h => inactiveCompletedState.Storyboard!.Completed += h,
                            h => inactiveCompletedState.Storyboard!.Completed -= h)
                        .Where(_ => !IsActive)
                        .Select(_ => Unit.Default);
                }

                if (inactivePendingState?.Storyboard != null)
                {
                    var o = Observable
                        .FromEventPattern(
                            h => inactivePendingState.Storyboard!.Completed += h,
                            h => inactivePendingState.Storyboard!.Completed -= h)
                        .Where(_ => !IsActive)
                        .Select(_ => Unit.Default);

                    // With both storyboards present, Closed fires after either one completes. If
                    // only InactivePending has a storyboard, it is merged with the IsActive
                    // fallback and Closed can fire for both.
                    _closedObservable = _closedObservable == null
                        ? o
                        : Observable.Merge(_closedObservable, o);
                }
            }
        }

        /// <summary>
        /// Refreshes the visual state with transitions on every change. Only a change to true
        /// selects this step in the parent; a change to false just updates the visuals.
        /// </summary>
        private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not StepperItem stepperItem)
            {
                return;
            }
            stepperItem?.UpdateVisualState(useTransitions: true);
            if ((bool)e.NewValue)
            {
                stepperItem?.ParentStepper.UpdateSelectedStep(stepperItem);
            }
        }

        /// <summary>
        /// Only a change to true advances the parent past this step. The visual state is not
        /// refreshed here, so a new IsComplete value shows at the next IsActive change or template
        /// application.
        /// </summary>
        private static void OnIsCompleteChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not StepperItem stepperItem)
            {
                return;
            }
            if ((bool)e.NewValue)
            {
                stepperItem?.ParentStepper.GoToNextStep(stepperItem);
            }
        }

        /// <summary>
        /// IsActive takes precedence over IsComplete. For example, IsActive false with IsComplete
        /// true gives InactiveCompleted, and IsActive true gives Active whatever IsComplete is.
        /// </summary>
        private void UpdateVisualState(bool useTransitions)
        {
            if (IsActive)
            {
                VisualStateManager.GoToState(this, ActiveStateName, useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, IsComplete ? InactiveCompletedStateName : InactivePendingStateName,
                    useTransitions);
            }
        }

        /// <summary>
        /// Loaded can run again after an Unloaded, for example when the item is moved in the tree,
        /// so each pairing creates a fresh subscription.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs args)
        {
            _closedSubscription = _closedObservable!
                .Subscribe(OnClosed);
        }

        private void OnClosed(Unit _)
        {
            Closed?.Invoke(this, EventArgs.Empty);
        }

        private void OnUnloaded(object sender, RoutedEventArgs args)
        {
            _closedSubscription?.Dispose();
            _closedSubscription = null;
        }
    }
}
