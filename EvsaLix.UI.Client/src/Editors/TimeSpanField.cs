/*
 * Edits a TimeSpan through a templated DevExpress TextEdit named PART_Editor, with mask, spinner
 * and defer-mode properties shared with NumericField through AddOwner. The constructor builds
 * spin-up and spin-down commands that can run only while IsReadOnly is false. Each spin moves the
 * inner editor's value, or, with no editor, shifts TimeSpan by one minute. When UpdateDeferModes
 * includes Spin, a spin first calls UpdateBindingSource on the editor's EditValue, then
 * SyncToTarget through the merged command outputs. The class declares IRibbonHostable again and
 * overrides the sync pair so both act on TimeSpan instead of Text.
 */
#region
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using EvsaLix.Extensions;
using EvsaLix.UI.Views;
using DevExpress.Xpf.Editors;
using ReactiveUI;
#endregion

namespace EvsaLix.UI.Editors
{
    /// <summary>
    /// OnApplyTemplate looks the part up by name and casts it with as, so a part of another type is
    /// treated as absent.
    /// </summary>
    [TemplatePart(Name = "PART_Editor")]
    public class TimeSpanField : TextField, IRibbonHostable
    {
        #region Dependency Properties
        /// <summary>
        /// Defaults to TimeSpan.Zero and binds two ways by default, as Text does in TextField.
        /// </summary>
        public static readonly DependencyProperty TimeSpanProperty = DependencyProperty.Register(
            nameof(TimeSpan),
            typeof(TimeSpan),
            typeof(TimeSpanField),
            new FrameworkPropertyMetadata(new TimeSpan(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// AddOwner with new metadata keeps NumericField's property identity but gives this type
        /// its own default. The backslashes escape h, m and s so they appear as literal separators
        /// after the hours, minutes and seconds.
        /// </summary>
        public static readonly DependencyProperty MaskProperty = NumericField.MaskProperty.AddOwner(
            typeof(TimeSpanField),
            new PropertyMetadata("hh \\h mm \\m ss \\s"));

        public static readonly DependencyProperty UpdateDeferModesProperty = NumericField.UpdateDeferModesProperty
                                                                                 .AddOwner(typeof(TimeSpanField));

        public static readonly DependencyProperty SpinnersVisiblityProperty = NumericField.SpinnersVisibilityProperty
                                                                                  .AddOwner(typeof(TimeSpanField));

        public static readonly DependencyProperty AllowSpinOnMouseWheelProperty = NumericField.AllowSpinOnMouseWheelProperty
                                                                                   .AddOwner(typeof(TimeSpanField));

        static TimeSpanField()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TimeSpanField),
                new FrameworkPropertyMetadata(typeof(TimeSpanField)));
        }

        public TimeSpanField()
        {
            // WhenAnyValue emits the current IsReadOnly and every later change. Negating it gives
            // the can-execute signal, and ObserveOn(Dispatcher) delivers that signal on this
            // control's dispatcher thread.
            var readOnlyObservable = ReactiveUI.WhenAnyMixin
                .WhenAnyValue<TimeSpanField, bool>(this, x => x.IsReadOnly)
                .Select(readOnly => !readOnly)
                .ObserveOn(Dispatcher);

            // Both commands share one can-execute stream, so setting IsReadOnly disables spinning
            // in both directions together.
            SpinDownCommand = ReactiveCommand.Create(SpinDown, readOnlyObservable);
            SpinUpCommand = ReactiveCommand.Create(SpinUp, readOnlyObservable);

            // Merge yields one notification per executed spin from either command. The
            // subscription runs SyncToTarget after SpinDown or SpinUp has already handled the
            // inner EditValue, so with the Spin flag both are pushed in that order.
            SpinDownCommand.Merge(SpinUpCommand)
                .Subscribe(_ =>
                {
                    if (UpdateDeferModes.HasFlag(UpdateDeferModes.Spin))
                    {
                        SyncToTarget();
                    }
                });
        }
        #endregion

        #region fields
        /// <summary>
        /// The DevExpress editor from the template. It is null until OnApplyTemplate finds a
        /// TextEdit, and while it is null the spin methods adjust TimeSpan directly.
        /// </summary>
        private TextEdit? _textEdit;
        #endregion

        #region Properties
        public TimeSpan TimeSpan
        {
            get => (TimeSpan)GetValue(TimeSpanProperty);
            set => SetValue(TimeSpanProperty, value);
        }

        public bool AllowSpinOnMouseWheel
        {
            get => (bool)GetValue(AllowSpinOnMouseWheelProperty);
            set => SetValue(AllowSpinOnMouseWheelProperty, value);
        }

        /// <summary>
        /// Gets or sets the update defer modes.
        /// </summary>
        /// <remarks>
        /// Sets when the underlying binding of the field is updated.
        /// With the Spin mode set, spinning the value updates the underlying binding at once.
        /// </remarks>
        public UpdateDeferModes UpdateDeferModes
        {
            get => (UpdateDeferModes)GetValue(UpdateDeferModesProperty);
            set => SetValue(UpdateDeferModesProperty, value);
        }

        /// <summary>
        /// Gets or sets the spinners visibility.
        /// </summary>
        /// <value>The spinners visibility.</value>
        /// <remarks>
        /// Sets the visibility of the up/down spinners within the TextBox control
        /// </remarks>
        public Visibility SpinnersVisibility
        {
            get => (Visibility)GetValue(SpinnersVisiblityProperty);
            set => SetValue(SpinnersVisiblityProperty, value);
        }

        /// <summary>
        /// Gets or sets the mask.
        /// </summary>
        /// <value>The mask.</value>
        /// <remarks>
        /// Forces input from the keyboard to only those formatted within a predefined mask string.
        /// Defaults to hours, minutes and seconds.
        /// </remarks>
        public string Mask
        {
            get => (string)GetValue(MaskProperty);
            set => SetValue(MaskProperty, value);
        }

        public ReactiveCommand<Unit, Unit> SpinUpCommand { get; set; }
        public ReactiveCommand<Unit, Unit> SpinDownCommand { get; set; }
        #endregion

        #region IRibbonHostable
        bool IRibbonHostable.HandleKeyTip()
        {
            return false;
        }

        bool IRibbonHostable.SetFocus()
        {
            // Unlike TextField, success comes from Focus's own result, not from
            // IsKeyboardFocusWithin. Because the interface is declared again on this class, this
            // explicit implementation is the one used when a TimeSpanField is called through
            // IRibbonHostable.
            var focused = Focus();

            if (focused)
            {
                SelectAllText();
            }

            return focused;
        }

        #endregion

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // base.OnApplyTemplate first runs TextField's lookup, which casts the same part to
            // TextBox. This line keeps the part as a TextEdit for the spin methods.
            _textEdit = Template.FindName("PART_Editor", this) as TextEdit;
        }

        public override void SyncToSource()
        {
            // Overrides TextField's version so that the TimeSpan value, not Text, is the one
            // refreshed.
            this.UpdateBindingTarget(TimeSpanProperty);
        }

        public override void SyncToTarget()
        {
            // Also run by the constructor's merged-command subscription after each spin when the
            // Spin defer flag is set.
            this.UpdateBindingSource(TimeSpanProperty);
        }
        #endregion

        #region Event handling
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Forwards focus to the DevExpress editor before TextField's handler runs through
            // base.OnGotFocus.
            _textEdit?.Focus();
            e.Handled = true;
            base.OnGotFocus(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if ((e.Key == Key.Tab) && IsKeyboardFocusWithin)
            {
                var direction = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)
                    ? FocusNavigationDirection.Previous
                    : FocusNavigationDirection.Next;

                var request = new TraversalRequest(direction);

                ((UIElement)this).MoveFocus(request);

                e.Handled = true;
            }

            base.OnPreviewKeyDown(e);
        }

        private void SpinDown()
        {
            // The command's can-execute follows IsReadOnly, but it arrives through the dispatcher.
            // This check also stops direct calls and any spin issued before that state arrives.
            if (IsReadOnly)
            {
                return;
            }

            if (_textEdit != null)
            {
                // Spinning is delegated to the TextEdit, whose own step rules decide the new
                // value.
                _textEdit.SpinDown();

                if (UpdateDeferModes.HasFlag(UpdateDeferModes.Spin))
                {
                    // With the Spin flag, the editor's EditValue is updated at once. The
                    // constructor's subscription then follows with SyncToTarget for TimeSpan.
                    _textEdit.UpdateBindingSource(BaseEdit.EditValueProperty);
                }
            }
            else
            {
                // Without a template editor, the value drops by one minute with no lower bound, so
                // 00:00:30 becomes -00:00:30. SetCurrentValue keeps any binding on
                // TimeSpanProperty in place instead of replacing it with a local value.
                SetCurrentValue(TimeSpanProperty, TimeSpan - TimeSpan.FromMinutes(1));
            }
        }

        private void SpinUp()
        {
            if (IsReadOnly)
            {
                return;
            }

            if (_textEdit != null)
            {
                _textEdit.SpinUp();

                if (UpdateDeferModes.HasFlag(UpdateDeferModes.Spin))
                {
                    _textEdit.UpdateBindingSource(BaseEdit.EditValueProperty);
                }
            }
            else
            {
                // Mirror of SpinDown: 01:59:30 becomes 02:00:30, and SetCurrentValue again leaves
                // the binding on TimeSpanProperty attached.
                SetCurrentValue(TimeSpanProperty, TimeSpan + TimeSpan.FromMinutes(1));
            }
        }
        #endregion

    }
}
