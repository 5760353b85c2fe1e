/*
 * Fades a TextBlock's bound text out and back in whenever a binding updates its Text. The
 * target-updated handler starts the fade-out, stores the incoming text and puts back the text
 * being shown, so the old text stays visible while it fades. When the fade-out completes, the
 * stored text is written and the fade-in starts. Both animations are built once in OnAttached from
 * the duration and easing properties, so those must be set before the behavior attaches.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using Microsoft.Xaml.Behaviors;

namespace EvsaLix.UI.Behaviors
{
    public sealed class AnimatedTextChangeBehavior : Behavior<TextBlock>
    {
        private DoubleAnimation _animationIn = null!;
        private DoubleAnimation _animationOut = null!;

        private string? _newValue;
        private string? _oldValue;

        public Duration AnimationDuration { get; set; }

        public IEasingFunction FadeOutEasingFunction { get; set; } = null!;
        public IEasingFunction FadeInEasingFunction { get; set; } = null!;

        protected override void OnAttached()
        {
            base.OnAttached();

            _animationOut = new()
            {
                From = 1,
                To = 0,
                Duration = AnimationDuration,
                FillBehavior = FillBehavior.HoldEnd,
                EasingFunction = FadeOutEasingFunction
            };

            _animationIn = new()
            {
                From = 0,
                To = 1,
                Duration = AnimationDuration,
                FillBehavior = FillBehavior.HoldEnd,
                EasingFunction = FadeInEasingFunction
            };

            _animationOut.Completed += (_, _) =>
            {
                AssociatedObject.SetCurrentValue(TextBlock.TextProperty, _newValue);
                _oldValue = _newValue;

                AssociatedObject.BeginAnimation(UIElement.OpacityProperty, _animationIn);
            };

            // TargetUpdated is raised only for bindings with NotifyOnTargetUpdated set, so the
            // Text binding needs that flag for this behavior to react.
            Binding.AddTargetUpdatedHandler(AssociatedObject, Updated);
        }

        private void Updated(object sender, DataTransferEventArgs e)
        {
            var newValue = AssociatedObject.GetValue(TextBlock.TextProperty) as string;

            AssociatedObject.BeginAnimation(UIElement.OpacityProperty, _animationOut);
            _newValue = newValue;

            // On the first update nothing older is known, so the new text stands in as the old one
            // and the first change fades the same text out and back in.
            _oldValue ??= newValue;

            AssociatedObject.SetCurrentValue(TextBlock.TextProperty, _oldValue);
        }
    }
}
