/*
 * Implements a step-by-step ItemsControl whose items are hosted in StepperItem containers that
 * know their parent, their 1-based number and whether they are last. Class-level bindings for the
 * Continue and Cancel commands carry a StepperItem as the parameter. The first Continue on a step
 * marks it complete. A second Continue on a completed step calls GoToNextStep, which deactivates
 * the step and, when AutoAdvance is on, activates the next container once the current one raises
 * Closed.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;


namespace EvsaLix.UI.Controls
{
    public class Stepper : ItemsControl
    {
        /// <summary>
        /// Defaults to true. When false, finishing a step only deactivates it and no later step is
        /// activated.
        /// </summary>
        public static readonly DependencyProperty AutoAdvanceProperty = DependencyProperty.Register("AutoAdvance", typeof(bool), typeof(Stepper), new PropertyMetadata(true));

        static Stepper()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Stepper), new FrameworkPropertyMetadata(typeof(Stepper)));

            // Class command bindings apply to every Stepper instance, so the commands work from
            // any element inside it without per-instance bindings.
            CommandManager.RegisterClassCommandBinding(typeof(Stepper), new CommandBinding(StepperComands.Continue, ExecuteContinueCommand, CanExecuteContinueCommand));

            CommandManager.RegisterClassCommandBinding(typeof(Stepper), new CommandBinding(StepperComands.Cancel, ExecuteCancelCommand, CanExecuteCancelCommand));
        }

        public bool AutoAdvance
        {
            get => (bool)GetValue(AutoAdvanceProperty);
            set => SetValue(AutoAdvanceProperty, value);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            // ParentStepper is set here and again in PrepareContainerForItemOverride, so it is
            // present both right after creation and once the item is assigned.
            return new StepperItem {ParentStepper = this};
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            var st = element as StepperItem;

            if (st != null)
            {
                st.ParentStepper = this;
                // Index is the item's position. For example, the third item gets StepNumber 3, and
                // it is marked last only if Items.Count is 3 when it is prepared.
                var index = ItemContainerGenerator.IndexFromContainer(element);
                st.SetValue(StepperItem.StepNumberPropertyKey, index + 1);
                st.SetValue(StepperItem.IsLastStepPropertyKey, index == Items.Count - 1);

                // The first container is made active whenever it is prepared.
                if (index == 0)
                {
                    st.IsActive = true;
                }
            }

            base.PrepareContainerForItemOverride(element, item);
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            var st = element as StepperItem;
            if (st != null)
            {
                // Clears the back-reference when a container is released, so a recycled or removed
                // step no longer points at this stepper.
                st.ParentStepper = null;
            }

            base.ClearContainerForItemOverride(element, item);
        }

        private static void CanExecuteCancelCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // CanExecute is set only when the source is a Stepper and the parameter is a
            // StepperItem. Otherwise the query continues routing unhandled.
            var stepper = e.Source as Stepper;
            if (stepper == null)
            {
                return;
            }

            var step = e.Parameter as StepperItem;
            if (step == null)
            {
                return;
            }

            e.CanExecute = true;
            e.Handled = true;
        }

        private static void CanExecuteContinueCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            var stepper = e.Source as Stepper;
            if (stepper == null) return;

            var step = e.Parameter as StepperItem;
            if (step == null)
                return;

            e.CanExecute = true;
            e.Handled = true;
        }

        private static void ExecuteCancelCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var stepper = e.Source as Stepper;
            if (stepper == null)
                return;

            var step = e.Parameter as StepperItem;
            if (step == null)
                return;

            // Only marks the command handled. No step state is changed here.
            e.Handled = true;
        }

        private static void ExecuteContinueCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var stepper = e.Source as Stepper;
            if (stepper == null)
                return;

            var step = e.Parameter as StepperItem;
            if (step == null)
                return;

            // Continue works in two phases. It first marks the step complete, and only a Continue
            // on an already-complete step advances.
            if (step.IsComplete)
            {
                stepper.GoToNextStep(step);
            }
            else
            {
                step.IsComplete = true;
            }

            e.Handled = true;
        }

        private StepperItem GetStepperItemContainer(object item)
        {
            // A StepperItem placed directly in Items is its own container. Otherwise the generated
            // container is looked up, which is null if none has been generated.
            var container = item as StepperItem ??
                ItemContainerGenerator.ContainerFromItem(item) as StepperItem;

            return container;
        }

        internal void GoToNextStep(StepperItem completingStep)
        {
            if (!AutoAdvance)
            {
                completingStep.IsActive = false;
                return;
            }

            var index = ItemContainerGenerator.IndexFromContainer(completingStep);

            // failed to find the step
            if (index < 0)
                return;

            // No next step exists when the completing step is last, so the step is only
            // deactivated.
            var nextIndex = index + 1;
            if (nextIndex < Items.Count)
            {
                var nextContainer = GetStepperItemContainer(Items[nextIndex]) ;
                if (nextContainer != null)
                {
                    // Take(1) makes the subscription fire on the first Closed event and then
                    // detach, so the next step becomes active only after the current step reports
                    // Closed.
                    Observable.FromEventPattern(h => completingStep.Closed += h, h => completingStep.Closed -= h)
                        .Take(1)
                        .Subscribe(_ => nextContainer.IsActive = true);
                }
            }

            completingStep.IsActive = false;
        }

        public void UpdateSelectedStep(StepperItem stepperItem)
        {
            // Deactivates every step except stepperItem. It checks both the item itself, when it
            // is a StepperItem, and its generated container. The passed step's own IsActive is
            // left unchanged.
            foreach (var item in Items)
            {
                if (item is StepperItem item1 && item != stepperItem)
                    item1.IsActive = false;

                if (ItemContainerGenerator.ContainerFromItem(item) is StepperItem t && stepperItem != t)
                    t.IsActive = false;
            }
        }
    }
}
