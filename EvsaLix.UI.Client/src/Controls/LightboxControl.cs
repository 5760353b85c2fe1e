/*
 * Defines a templated lightbox overlay that is opened and closed through IsOpened and switches
 * between the Closed and Opened visual states. OnApplyTemplate finds PART_Root and PART_Content
 * and hooks the Completed events of any state storyboards, so Shown and Hidden fire only after the
 * animation ends. When no storyboard exists, OnIsOpenedChanged raises them at once. The Loaded
 * class handler and OnApplyTemplate both snap to the current state without animation. Clicks that
 * land outside PART_Content raise ClickedOutsideContent, leaving the caller to decide whether to
 * close.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace EvsaLix.UI.Controls
{
    [TemplateVisualState(Name = ClosedStateName, GroupName = LightboxStatesName)]
    [TemplateVisualState(Name = OpenedStateName, GroupName = LightboxStatesName)]
    [TemplatePart(Name = "PART_Root")]
    [TemplatePart(Name = "PART_Content")]
    public class LightboxControl : System.Windows.Controls.ContentControl
    {
        private const string ClosedStateName = "Closed";
        private const string OpenedStateName = "Opened";
        private const string LightboxStatesName = "LightboxStates";

        /// <summary>
        /// Defaults to double.NaN rather than zero, so an unset width stays distinguishable from a
        /// zero width.
        /// </summary>
        public static readonly DependencyProperty LightboxWidthProperty =
            DependencyProperty.Register("LightboxWidth", typeof(double), typeof(LightboxControl),
                new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty IsFullScreenProperty =
            DependencyProperty.Register("IsFullScreen", typeof(bool), typeof(LightboxControl),
                new PropertyMetadata(false));

        public static readonly DependencyProperty LightboxHeightProperty =
            DependencyProperty.Register("LightboxHeight", typeof(double), typeof(LightboxControl),
                new PropertyMetadata(double.NaN));

        /// <summary>
        /// Every change runs OnIsOpenedChanged, which drives the visual state, focus and the
        /// Shown/Hidden events. Show and Hide only set this property.
        /// </summary>
        public static readonly DependencyProperty IsOpenedProperty =
            DependencyProperty.Register("IsOpened", typeof(bool), typeof(LightboxControl),
                new PropertyMetadata(false, OnIsOpenedChanged));

        private FrameworkElement _content;

        /// <summary>
        /// Set in OnApplyTemplate when either state has a storyboard. While true, Shown/Hidden come
        /// from the storyboards' Completed handlers instead of OnIsOpenedChanged.
        /// </summary>
        private bool _hasTransitions;

        private FrameworkElement _root;

        static LightboxControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LightboxControl),
                new FrameworkPropertyMetadata(typeof(LightboxControl)));

            // Registered once per type, so every instance re-syncs its visual state on Loaded.
            // This covers a control loaded after IsOpened was already set.
            EventManager.RegisterClassHandler(typeof(LightboxControl), LoadedEvent, new RoutedEventHandler(OnLoaded));
        }
    
        public double LightboxWidth
        {
            get => (double)GetValue(LightboxWidthProperty);
            set => SetValue(LightboxWidthProperty, value);
        }

        public bool IsFullScreen
        {
            get => (bool)GetValue(IsFullScreenProperty);
            set => SetValue(IsFullScreenProperty, value);
        }

        public double LightboxHeight
        {
            get => (double)GetValue(LightboxHeightProperty);
            set => SetValue(LightboxHeightProperty, value);
        }

        public bool IsOpened
        {
            get => (bool)GetValue(IsOpenedProperty);
            set => SetValue(IsOpenedProperty, value);
        }

        public event EventHandler ClickedOutsideContent;
        public event EventHandler Hidden;

        public void Hide()
        {
            IsOpened = false;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _content = Template.FindName("PART_Content", this) as FrameworkElement;
            _root = Template.FindName("PART_Root", this) as FrameworkElement;
        
            // In the designer the parts are still captured, but storyboard hooks are skipped and
            // no initial state is applied.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            if (_root != null)
            {
                var list = VisualStateManager.GetVisualStateGroups(_root);
                if (list != null && list.Count > 0)
                {
                    // Only the first visual state group on PART_Root is searched for the Closed
                    // and Opened states.
                    var group = list[0] as VisualStateGroup;
                    var closeState = group?.States.OfType<VisualState>().FirstOrDefault(s => s.Name == ClosedStateName);
                    if (closeState?.Storyboard is not null)
                    {
                        _hasTransitions = true;
                        closeState.Storyboard.Completed += (sender, args) =>
                        {
                            // The storyboard can complete after the lightbox has been reopened.
                            // Checking IsOpened stops a stale Hidden from firing while the
                            // lightbox is open.
                            if (IsOpened)
                            {
                                return;
                            }
                            Hidden?.Invoke(this, EventArgs.Empty);
                        };
                    }

                    var openState = group?.States.OfType<VisualState>().FirstOrDefault(s => s.Name == OpenedStateName);
                    if (openState?.Storyboard is not null)
                    {
                        _hasTransitions = true;
                        openState.Storyboard.Completed += (sender, args) =>
                        {
                            if (!IsOpened)
                            {
                                return;
                            }
                            Shown?.Invoke(this, EventArgs.Empty);
                        };
                    }
                }
            }

            // Applies the current state without animation, so a lightbox created already open does
            // not play its open transition.
            VisualStateManager.GoToState(this, GetVisualState(), useTransitions: false);
        }

        public void Show()
        {
            IsOpened = true;
        }

        public event EventHandler Shown;

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Needs PART_Content. Without it no outside click is reported. The event is raised
            // before base handling and does not mark the event handled.
            if (_content != null && !_content.IsMouseOver)
            {
                ClickedOutsideContent?.Invoke(this, EventArgs.Empty);
            }

            base.OnMouseLeftButtonDown(e);
        }

        private string GetVisualState()
        {
            if (IsOpened == false)
            {
                return ClosedStateName;
            }

            return OpenedStateName;
        }

        private static void OnIsOpenedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not LightboxControl ls)
            {
                return;
            }

            // Animates to the new state. Shown/Hidden wait for the storyboard when _hasTransitions
            // is true.
            VisualStateManager.GoToState(ls, ls.GetVisualState(), useTransitions: true);

            if (ls.IsOpened)
            {
                // Comparing with false skips the step when _content is null, because null == false
                // is false. Focus moves to the first focusable element inside the content only if
                // focus is not already within it.
                if (ls._content?.IsKeyboardFocusWithin == false)
                {
                    ls._content?.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
                }
            }

            // Without storyboards no Completed event will ever fire, so the matching event is
            // raised synchronously here.
            if (ls._hasTransitions == false)
            {
                if (ls.IsOpened)
                {
                    ls.Shown?.Invoke(ls, EventArgs.Empty);
                }
                else
                {
                    ls.Hidden?.Invoke(ls, EventArgs.Empty);
                }
            }
        }

        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is not LightboxControl ls)
            {
                return;
            }

            VisualStateManager.GoToState(ls, ls.GetVisualState(), useTransitions: false);
        }
    }
}
