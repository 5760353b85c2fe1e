using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using EvsaLix.Extensions;
using EvsaLix.UI.UserInput;
using ReactiveUI;

namespace EvsaLix.UI.Controls
{
    /// <summary>
    ///     A pane for the display of alerts that may call for attention from the user.
    /// </summary>
    [TemplateVisualState(GroupName = "AlertStates", Name = ACTIVE_STATE_NAME)]
    [TemplateVisualState(GroupName = "AlertStates", Name = INACTIVE_STATE_NAME)]
    public class AlertControl : Control
    {
        #region Constructors

        /// <summary>
        /// Makes the control pick up its default template from the theme style keyed by its own
        /// type.
        /// </summary>
        static AlertControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(AlertControl), new FrameworkPropertyMetadata(typeof(AlertControl)));
        }

        #endregion

        #region Private Fields

        private const string ALERT_STATES_GROUP_NAME = "AlertStates";
        private const string ACTIVE_STATE_NAME = "Active";
        private const string INACTIVE_STATE_NAME = "Inactive";

        private static readonly DependencyPropertyKey MessagePropertyKey =
            DependencyProperty.RegisterReadOnly(
                nameof(Message),
                typeof(string),
                typeof(AlertControl),
                new PropertyMetadata((object)null));

        private static readonly DependencyPropertyKey SeverityPropertyKey =
            DependencyProperty.RegisterReadOnly(
                nameof(Severity),
                typeof(AlertSeverity),
                typeof(AlertControl),
                new PropertyMetadata(AlertSeverity.Information, OnSeverityChanged));

        /// <summary>
        ///     Dependency property identification of the <see cref="DismissAlertCommand" />
        /// </summary>
        public static readonly DependencyProperty DismissAlertCommandProperty =
            DependencyProperty.Register(
                nameof(DismissAlertCommand),
                typeof(ICommand),
                typeof(AlertControl),
                new PropertyMetadata());

        /// <summary>
        /// Read-only to callers: only an alert change creates or clears this command.
        /// </summary>
        private static readonly DependencyPropertyKey DetailsCommandPropertyKey = DependencyProperty.RegisterReadOnly(
            nameof(DetailsCommand),
            typeof(ICommand),
            typeof(AlertControl),
            new PropertyMetadata());

        /// <summary>
        ///     Identifies the <see cref="Alert" /> dependency property
        /// </summary>
        public static readonly DependencyProperty AlertProperty = DependencyProperty.Register(
            nameof(Alert),
            typeof(AlertMessage),
            typeof(AlertControl),
            new PropertyMetadata(
                null,
                WhenAlertChanges));

        private static readonly DependencyPropertyKey IsActivePropertyKey = DependencyProperty.RegisterReadOnly(
            nameof(IsActive),
            typeof(bool),
            typeof(AlertControl),
            new PropertyMetadata(false));

        /// <summary>
        /// Resolved from the template resources in OnApplyTemplate. They stay null until then,
        /// which removes the overlay.
        /// </summary>
        private DrawingImage _errorOverlayIcon;
        private DrawingImage _warningOverlayIcon;

        #endregion

        #region Dynamic Properties

        /// <summary>
        ///     Identifies the <see cref="SeverityProperty" /> dependency property
        /// </summary>
        public static readonly DependencyProperty SeverityProperty = SeverityPropertyKey.DependencyProperty;

        /// <summary>
        ///     Identifies the <see cref="MessageProperty" /> dependency property
        /// </summary>
        public static readonly DependencyProperty MessageProperty = MessagePropertyKey.DependencyProperty;

        /// <summary>
        ///     Identifies the <see cref="IsActive" /> dependency property
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty = IsActivePropertyKey.DependencyProperty;

        /// <summary>
        ///     Identifies the <see cref="DetailsCommand" /> dependency property
        /// </summary>
        public static readonly DependencyProperty DetailsCommandProperty = DetailsCommandPropertyKey.DependencyProperty;

        #endregion

        #region Properties

        /// <summary>
        /// Flags whether this alert control is active or not.  Will be true if Alert is not null, false if Alert is null
        /// </summary>
        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            private set => SetValue(IsActivePropertyKey, value);
        }

        /// <summary>
        /// Gets or sets the <see cref="Alert" /> property. This dependency property indicates the alert to be shown
        /// </summary>
        public AlertMessage Alert
        {
            get => (AlertMessage)GetValue(AlertProperty);
            set => SetValue(AlertProperty, value);
        }

        /// <summary>Gets the message that is being shown in this control</summary>
        public string Message
        {
            get => (string)GetValue(MessageProperty);
            private set => SetValue(MessagePropertyKey, value);
        }

        /// <summary>Gets the Severity of the Alert being shown in this control</summary>
        public AlertSeverity Severity
        {
            get => (AlertSeverity)GetValue(SeverityProperty);
            private set => SetValue(SeverityPropertyKey, value);
        }

        /// <summary>
        ///     Gets or sets the dismiss alert command.
        ///     <para>
        ///         This is a dependency property.
        ///     </para>
        /// </summary>
        /// <value>The dismiss alert command.</value>
        public ICommand DismissAlertCommand
        {
            get => (ICommand)GetValue(DismissAlertCommandProperty);
            set => SetValue(DismissAlertCommandProperty, value);
        }

        /// <summary>
        ///     Gets the details command.
        ///     <para>
        ///         This is a dependency property.
        ///     </para>
        /// </summary>
        /// <value>The details command.</value>
        public ICommand DetailsCommand
        {
            get => (ICommand)GetValue(DetailsCommandProperty);
            private set => SetValue(DetailsCommandPropertyKey, value);
        }

        #endregion

        #region Implementation of abstract class members

        /// <inheritdoc />
        [SuppressMessage("ReSharper", "CommentTypo")]
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _warningOverlayIcon =
                TryFindResource(new ComponentResourceKey(typeof(AlertControl), "WarningTaskbarOverlay")) as
                    DrawingImage;

            _errorOverlayIcon =
                TryFindResource(new ComponentResourceKey(typeof(AlertControl), "ErrorTaskbarOverlay")) as DrawingImage;

            // Starts in the state matching the current alert. WhenAlertChanges moves it on the
            // next alert change.
            VisualStateManager.GoToState(this, IsActive ? ACTIVE_STATE_NAME : INACTIVE_STATE_NAME, false);

            // The icons are only known once the template is applied, so the overlay is refreshed
            // here.
            UpdateSeverity();
        }

        /// <inheritdoc />
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            base.OnVisualParentChanged(oldParent);

            // The host window can only be found once the control is in a visual tree, so the
            // overlay is retried whenever the parent changes.
            UpdateSeverity();
        }

        private static void OnSeverityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is AlertControl alert)
            {
                alert.UpdateSeverity();
            }
        }

        #endregion

        #region Instance methods and functions

        /// <summary>
        /// Puts the warning or error icon on the host window's taskbar entry for an active alert
        /// and clears it otherwise. Information severity shows no icon.
        /// </summary>
        private void UpdateSeverity()
        {
            Window window = Window.GetWindow(this);

            // Without a window or its TaskbarItemInfo there is nowhere to place the overlay, so
            // this is a no-op.
            if (window?.TaskbarItemInfo == null)
            {
                return;
            }

            // An InvalidOperationException from setting the overlay is swallowed so an icon update
            // never breaks alert display.
            try
            {
                DrawingImage image = null;

                if (IsActive && Alert != null)
                {
                    switch (Severity)
                    {
                        case AlertSeverity.Warning:
                            image = _warningOverlayIcon;
                            break;
                        case AlertSeverity.Error:
                            image = _errorOverlayIcon;
                            break;
                    }
                }

                window.TaskbarItemInfo.Overlay = image;
            }
            catch (InvalidOperationException)
            {
            }
        }

        private static void WhenAlertChanges(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AlertControl obj = d as AlertControl;
            if (obj == null)
            {
                return;
            }

            AlertMessage alert = e.NewValue as AlertMessage;

            // A null alert clears the message and disposes the previous details command before
            // dropping it. Severity keeps its last value.
            if (alert == null)
            {
                obj.IsActive = false;
                VisualStateManager.GoToState(obj, INACTIVE_STATE_NAME, true);
                obj.Message = null;
                obj.DetailsCommand?.TryDispose();
                obj.DetailsCommand = null;
            }
            else
            {
                // Message and Severity are set before IsActive, so the severity callback's overlay
                // update is skipped and the single update at the end sees the final state.
                obj.Message = alert.Message;
                obj.Severity = alert.Severity;
                obj.IsActive = true;

                // Any command left from the previous alert is disposed and dropped first.
                obj.DetailsCommand?.TryDispose();
                obj.DetailsCommand = null;
                if (alert.DetailsAction != null)
                {
                    // A fresh command is built per alert from its DetailsAction.
                    obj.DetailsCommand = ReactiveUI.ReactiveCommand.CreateFromTask(alert.DetailsAction);
                }

                VisualStateManager.GoToState(obj, ACTIVE_STATE_NAME, true);
            }

            // Runs on both paths so the taskbar overlay follows every alert change, including
            // clearing it.
            obj.UpdateSeverity();
        }

        #endregion
    }
}
