/*
 * Wraps a templated TextBox named PART_Editor in a control that exposes text-editing settings as
 * its own dependency properties. Most of these properties are shared with TextBox or TextBoxBase
 * through AddOwner, so the template can bind the inner box to them. OnApplyTemplate caches the
 * inner box. Focus that arrives at the control is forwarded to that box, and select-all and ribbon
 * focus requests act on it. Tab is caught in the preview phase and turned into focus traversal
 * from the control itself. SyncToSource and SyncToTarget work only on Text.
 */
#region
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using EvsaLix.Extensions;
using EvsaLix.UI.Views;
#endregion

namespace EvsaLix.UI.Editors
{
    /// <summary>
    /// Represents a simple, multi-line prompt for user input or display information. The editing text
    /// area can be rounded, have shadows and be in various states depending on the user input.
    /// </summary>
    public class TextField : TextFieldBase, IRibbonHostable
    {
        #region Dependency Properties

        /// <summary>
        /// AddOwner reuses the TextBoxBase identifier instead of registering a new property. Its
        /// default of false and the rest of its metadata carry over, and a template binding that
        /// names the TextBoxBase property resolves against this control.
        /// </summary>
        public static readonly DependencyProperty AcceptsReturnProperty = TextBoxBase.AcceptsReturnProperty.AddOwner(
            typeof(TextField));

        public static readonly DependencyProperty AcceptsTabProperty = TextBoxBase.AcceptsTabProperty.AddOwner(
            typeof(TextField));

        public static readonly DependencyProperty IsReadOnlyCaretVisibleProperty =
            TextBoxBase.IsReadOnlyCaretVisibleProperty.AddOwner(typeof(TextField));

        /// <summary>
        /// Shared with TextBox, so its default of int.MaxValue applies here too unless a value is
        /// set.
        /// </summary>
        public static readonly DependencyProperty MaxLinesProperty = TextBox.MaxLinesProperty.AddOwner(
            typeof(TextField));

        /// <summary>
        /// Shared with TextBox, so 0, meaning no limit, is the default here as well.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty = TextBox.MaxLengthProperty.AddOwner(
            typeof(TextField));

        public static readonly DependencyProperty MinLinesProperty = TextBox.MinLinesProperty.AddOwner(
            typeof(TextField));

        public static readonly DependencyProperty CharacterCasingProperty = TextBox.CharacterCasingProperty.AddOwner(
            typeof(TextField));

        /// <summary>
        /// Registered as a new property rather than shared with TextBox.Text, so its default is
        /// null, not the empty string. The Text getter returns null until a value is set or bound.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            nameof(Text),
            typeof(string),
            typeof(TextField),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty TextAlignmentProperty = TextBox.TextAlignmentProperty.AddOwner(
            typeof(TextField));

        public static readonly DependencyProperty TextWrappingProperty = TextBox.TextWrappingProperty.AddOwner(
            typeof(TextField));

        public static readonly DependencyProperty TextDecorationsProperty = TextBox.TextDecorationsProperty.AddOwner(
            typeof(TextField));

        public static readonly DependencyProperty SelectAllOnFocusProperty = DependencyProperty.Register(
            nameof(SelectAllOnFocus),
            typeof(bool),
            typeof(TextField),
            new PropertyMetadata(false));

        public static readonly DependencyProperty SelectedTextProperty = DependencyProperty.Register(
            nameof(SelectedText),
            typeof(string),
            typeof(TextField),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Horizontal scrolling defaults to Disabled, while the vertical setting below defaults to
        /// Auto.
        /// </summary>
        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty =
            DependencyProperty.Register(
                nameof(HorizontalScrollBarVisibility),
                typeof(ScrollBarVisibility),
                typeof(TextField),
                new PropertyMetadata(ScrollBarVisibility.Disabled));

        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty =
            DependencyProperty.Register(
                nameof(VerticalScrollBarVisibility),
                typeof(ScrollBarVisibility),
                typeof(TextField),
                new PropertyMetadata(ScrollBarVisibility.Auto));

        public static readonly DependencyProperty TextFieldStyleProperty = DependencyProperty.Register(
            nameof(TextFieldStyle),
            typeof(TextFieldStyle),
            typeof(TextField),
            new PropertyMetadata(TextFieldStyle.Standard));

        public TextFieldStyle TextFieldStyle
        {
            get => (TextFieldStyle)GetValue(TextFieldStyleProperty);
            set => SetValue(TextFieldStyleProperty, value);
        }

        #endregion

        /// <summary>
        /// The inner editor found by name in OnApplyTemplate. It is null until the template is
        /// applied, and stays null if the template has no PART_Editor or that element is not a
        /// TextBox.
        /// </summary>
        private TextBox? _textBox;

        static TextField()
        {
            // Points the default style lookup at the TextField type, so the style keyed by this
            // type supplies the template that OnApplyTemplate searches for PART_Editor.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextField),
                new FrameworkPropertyMetadata(typeof(TextField)));
        }

        #region Properties

        /// <summary>
        /// Gets or sets the selected text
        /// </summary>
        /// <value>The selected text</value>
        public string? SelectedText
        {
            get => (string?)GetValue(SelectedTextProperty);
            set => SetValue(SelectedTextProperty, value);
        }

        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get => (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty);
            set => SetValue(HorizontalScrollBarVisibilityProperty, value);
        }

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get => (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty);
            set => SetValue(VerticalScrollBarVisibilityProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether to select all text on focus.
        /// </summary>
        /// <value><c>true</c> if [select all on focus]; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// Defaults to false.
        /// </remarks>
        public bool SelectAllOnFocus
        {
            get => (bool)GetValue(SelectAllOnFocusProperty);
            set => SetValue(SelectAllOnFocusProperty, value);
        }

        public TextDecorationCollection? TextDecorations
        {
            get => (TextDecorationCollection?)GetValue(TextDecorationsProperty);
            set => SetValue(TextDecorationsProperty, value);
        }

        public TextWrapping TextWrapping
        {
            get => (TextWrapping)GetValue(TextWrappingProperty);
            set => SetValue(TextWrappingProperty, value);
        }

        public TextAlignment TextAlignment
        {
            get => (TextAlignment)GetValue(TextAlignmentProperty);
            set => SetValue(TextAlignmentProperty, value);
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        /// <remarks>
        /// Binds two way by default.
        /// </remarks>
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public CharacterCasing CharacterCasing
        {
            get => (CharacterCasing)GetValue(CharacterCasingProperty);
            set => SetValue(CharacterCasingProperty, value);
        }

        /// <summary>
        /// Gets or sets the min lines.
        /// </summary>
        /// <value>The min lines.</value>
        /// <remarks>
        /// Defaults to 1. Leave at default for flat base unless you want to grow text box
        /// </remarks>
        public int MinLines
        {
            get => (int)GetValue(MinLinesProperty);
            set => SetValue(MinLinesProperty, value);
        }

        /// <summary>
        /// Gets or sets the max length of the text.
        /// </summary>
        /// <value>The max length of the text.</value>
        /// <remarks>
        /// This is defaulted to 0 to indicate no limit.
        /// </remarks>
        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        /// <summary>
        /// Gets or sets the max lines.
        /// </summary>
        /// <value>The max lines.</value>
        public int MaxLines
        {
            get => (int)GetValue(MaxLinesProperty);
            set => SetValue(MaxLinesProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether if the caret blinks when this control is readonly.
        /// </summary>
        /// <value><c>true</c> if readonly caret is visible; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// Defaults to false.
        /// </remarks>
        public bool IsReadOnlyCaretVisible
        {
            get => (bool)GetValue(IsReadOnlyCaretVisibleProperty);
            set => SetValue(IsReadOnlyCaretVisibleProperty, value);
        }

        public bool AcceptsReturn
        {
            get => (bool)GetValue(AcceptsReturnProperty);
            set => SetValue(AcceptsReturnProperty, value);
        }

        public bool AcceptsTab
        {
            get => (bool)GetValue(AcceptsTabProperty);
            set => SetValue(AcceptsTabProperty, value);
        }
        #endregion

        #region IRibbonHostable
        /// <summary>
        /// Reports false without acting on the key tip.
        /// </summary>
        bool IRibbonHostable.HandleKeyTip()
        {
            return false;
        }

        bool IRibbonHostable.SetFocus()
        {
            // Focus lands on this control and OnGotFocus then forwards it to the inner TextBox.
            // Success is therefore judged by IsKeyboardFocusWithin rather than by whether this
            // control itself holds focus.
            Focus();

            if (IsKeyboardFocusWithin)
            {
                // Selecting all only after focus has arrived keeps a failed focus request from
                // changing the selection.
                SelectAllText();
            }

            return IsKeyboardFocusWithin;
        }

        #endregion

        #region Methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The as cast yields null instead of throwing when the part is missing or of another
            // type. OnGotFocus skips a null editor.
            _textBox = Template.FindName("PART_Editor", this) as TextBox;
        }

        public override void SelectAllText()
        {
            // Precondition: OnApplyTemplate must have found a TextBox. While _textBox is still
            // null, this call throws NullReferenceException.
            _textBox!.SelectAll();
        }

        public override void SyncToSource()
        {
            // TimeSpanField overrides this pair to work on TimeSpanProperty, so for that control
            // Text is not refreshed through these calls.
            this.UpdateBindingTarget(TextProperty);
        }


        public override void SyncToTarget()
        {
            this.UpdateBindingSource(TextProperty);
        }

        #endregion


        #region Event handling

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            // Moves focus on to the inner TextBox so keystrokes reach the editor. With no template
            // applied, the null check leaves focus on this control.
            _textBox?.Focus();
            // Marking the routed event handled stops ordinary handlers on ancestors from seeing
            // it, while base.OnGotFocus still runs for this control.
            e.Handled = true;
            base.OnGotFocus(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Runs in the tunnelling preview phase, before the inner TextBox sees the key. The
            // IsKeyboardFocusWithin check limits the interception to times when focus is inside
            // this control.
            if ((e.Key == Key.Tab) && IsKeyboardFocusWithin)
            {
                // Holding Shift gives Previous, so Shift+Tab walks backwards and plain Tab walks
                // forwards.
                var direction = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)
                    ? FocusNavigationDirection.Previous
                    : FocusNavigationDirection.Next;

                var request = new TraversalRequest(direction);

                ((UIElement)this).MoveFocus(request);

                // Handling the preview event suppresses the matching KeyDown, so the inner TextBox
                // never inserts a tab character, even when AcceptsTab is true.
                e.Handled = true;
            }

            // Other keys, and Tab while focus is elsewhere, go through the base handling
            // unchanged.
            base.OnPreviewKeyDown(e);
        }

        #endregion
    }
}
