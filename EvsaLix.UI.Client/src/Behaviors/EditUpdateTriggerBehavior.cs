/*
 * Pushes EditValue to the binding source of a DevExpress BaseEdit when the user wheels, clicks a
 * spin button, presses arrow keys or Enter, releases a mouse button, or moves focus away from a
 * ButtonEdit. Each bool dependency property has a Configure method that turns its value into a
 * Hook or Unhook call on one of five counters. OnAttached runs the Configure methods once so
 * values set in XAML before attach take effect, and property-change callbacks rerun them later.
 * The _attached flag decides whether a false value may decrement a counter, so only a flag that
 * was counted can uncount it.
 */
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using DevExpress.Xpf.Editors;
using Microsoft.Xaml.Behaviors;
using EvsaLix.UI.Editors;

namespace EvsaLix.UI.Behaviors;

/// <summary>
/// Pushes EditValue to the binding source through UpdateBindingSource when a chosen gesture occurs.
/// Each flag hooks an event. Flags that share an event share one counted subscription, and each
/// handler checks its flags again when it fires.
/// </summary>
public class EditUpdateTriggerBehavior : Behavior<BaseEdit>
{
    /// <summary>
    /// WPF raises this callback only when the effective value changes, so setting true twice in a
    /// row does not call Configure twice or raise the counter twice.
    /// </summary>
    public static readonly DependencyProperty UpdateOnMouseWheelProperty =
        DependencyProperty.Register(
            "UpdateOnMouseWheel",
            typeof(bool),
            typeof(EditUpdateTriggerBehavior),
            new PropertyMetadata(
                false,
                (o, args) =>
                {
                    if (o is not EditUpdateTriggerBehavior behavior)
                    {
                        return;
                    }

                    behavior.ConfigureUpdateOnMouseWheel();
                }));

    /// <summary>
    /// Feeds the EditValueChanged counter; WhenEditValueChanges pushes when the change happened
    /// under a SpinButton with the left button held, or, for a TrackBarEdit, while hovered with
    /// both buttons up.
    /// </summary>
    public static readonly DependencyProperty UpdateOnSpinProperty =
        DependencyProperty.Register(
            "UpdateOnSpin",
            typeof(bool),
            typeof(EditUpdateTriggerBehavior),
            new PropertyMetadata(
                false,
                (o, args) =>
                {
                    if (o is not EditUpdateTriggerBehavior behavior)
                    {
                        return;
                    }

                    behavior.ConfigureUpdateOnSpin();
                }));

    /// <summary>
    /// Feeds the EditValueChanged counter; a value change is pushed when Up or Down is held at that
    /// moment.
    /// </summary>
    public static readonly DependencyProperty UpdateOnUpOrDownProperty =
        DependencyProperty.Register(
            "UpdateOnUpOrDown",
            typeof(bool),
            typeof(EditUpdateTriggerBehavior),
            new PropertyMetadata(
                false,
                (o, args) =>
                {
                    if (o is not EditUpdateTriggerBehavior behavior)
                    {
                        return;
                    }

                    behavior.ConfigureUpdateOnUpOrDown();
                }));

    /// <summary>
    /// Feeds the PreviewKeyDown counter; only the Enter key leads to a push.
    /// </summary>
    public static readonly DependencyProperty UpdateOnEnterProperty =
        DependencyProperty.Register(
            "UpdateOnEnter",
            typeof(bool),
            typeof(EditUpdateTriggerBehavior),
            new PropertyMetadata(
                false,
                (o, args) =>
                {
                    if (o is not EditUpdateTriggerBehavior behavior)
                    {
                        return;
                    }

                    behavior.ConfigureUpdateOnEnter();
                }));

    /// <summary>
    /// Only a ButtonEdit hooks focus loss for this flag; on any other editor it never causes a
    /// push.
    /// </summary>
    public static readonly DependencyProperty UpdateOnLostFocusProperty =
        DependencyProperty.Register(
            "UpdateOnLostFocus",
            typeof(bool),
            typeof(EditUpdateTriggerBehavior),
            new PropertyMetadata(
                false,
                (o, args) =>
                {
                    if (o is not EditUpdateTriggerBehavior behavior)
                    {
                        return;
                    }

                    behavior.ConfigureUpdateOnLostFocus();
                }));

    /// <summary>
    /// Feeds the PreviewMouseUp counter and pushes on release of any mouse button, including middle
    /// and extra buttons.
    /// </summary>
    public static readonly DependencyProperty UpdateOnMouseUpProperty =
        DependencyProperty.Register(
            "UpdateOnMouseUp",
            typeof(bool),
            typeof(EditUpdateTriggerBehavior),
            new PropertyMetadata(
                false,
                (o, args) =>
                {
                    if (o is not EditUpdateTriggerBehavior behavior)
                    {
                        return;
                    }

                    behavior.ConfigureUpdateOnMouseUp();
                }));

    /// <summary>
    /// Feeds the EditValueChanged counter; Left or Right is checked only when the Up/Down test did
    /// not already push.
    /// </summary>
    public static readonly DependencyProperty UpdateOnLeftOrRightProperty =
        DependencyProperty.Register(
            "UpdateOnLeftOrRight",
            typeof(bool),
            typeof(EditUpdateTriggerBehavior),
            new PropertyMetadata(
                false,
                (o, args) =>
                {
                    if (o is not EditUpdateTriggerBehavior behavior)
                    {
                        return;
                    }

                    behavior.ConfigureUpdateOnLeftOrRight();
                }));

    /// <summary>
    /// Shares the PreviewMouseUp counter with the other two mouse-up flags and pushes only when the
    /// released button is Left.
    /// </summary>
    public static readonly DependencyProperty UpdateOnLeftMouseUpProperty =
        DependencyProperty.Register(
            "UpdateOnLeftMouseUp",
            typeof(bool),
            typeof(EditUpdateTriggerBehavior),
            new PropertyMetadata(
                false,
                (o, args) =>
                {
                    if (o is not EditUpdateTriggerBehavior behavior)
                    {
                        return;
                    }

                    behavior.ConfigureUpdateOnLeftMouseUp();
                }));


    /// <summary>
    /// Shares the PreviewMouseUp counter and pushes only when the released button is Right.
    /// </summary>
    public static readonly DependencyProperty UpdateOnRightMouseUpProperty =
        DependencyProperty.Register(
            "UpdateOnRightMouseUp",
            typeof(bool),
            typeof(EditUpdateTriggerBehavior),
            new PropertyMetadata(
                false,
                (o, args) =>
                {
                    if (o is not EditUpdateTriggerBehavior behavior)
                    {
                        return;
                    }

                    behavior.ConfigureUpdateOnRightMouseUp();
                }));

    /// <summary>
    /// Stays false until every Configure call in OnAttached has run; Configure methods take their
    /// unhook branch only once it is true.
    /// </summary>
    private bool _attached;
    /// <summary>
    /// Spin, up/down and left/right all share EditValueChanged. Mouse-up and left/right mouse-up
    /// share PreviewMouseUp.
    /// </summary>
    private int _editValueChangedHooks;
    /// <summary>
    /// Counts enabled Enter flags; at most one, since UpdateOnEnter is the only flag that hooks
    /// PreviewKeyDown.
    /// </summary>
    private int _previewKeyDownHooks;
    /// <summary>
    /// Counts requests for the PreviewLostKeyboardFocus subscription, raised only by
    /// UpdateOnLostFocus on a ButtonEdit.
    /// </summary>
    private int _previewLostKeyboardFocus;
    /// <summary>
    /// Can reach 3 when UpdateOnMouseUp, UpdateOnLeftMouseUp and UpdateOnRightMouseUp are all true,
    /// with one subscription.
    /// </summary>
    private int _previewMouseUpHooks;
    /// <summary>
    /// Counts enabled wheel flags; only UpdateOnMouseWheel hooks PreviewMouseWheel.
    /// </summary>
    private int _previewMouseWheelHooks;

    public bool UpdateOnMouseWheel
    {
        get { return (bool)GetValue(UpdateOnMouseWheelProperty); }
        set { SetValue(UpdateOnMouseWheelProperty, value); }
    }

    public bool UpdateOnSpin
    {
        get { return (bool)GetValue(UpdateOnSpinProperty); }
        set { SetValue(UpdateOnSpinProperty, value); }
    }

    public bool UpdateOnUpOrDown
    {
        get { return (bool)GetValue(UpdateOnUpOrDownProperty); }
        set { SetValue(UpdateOnUpOrDownProperty, value); }
    }

    public bool UpdateOnEnter
    {
        get { return (bool)GetValue(UpdateOnEnterProperty); }
        set { SetValue(UpdateOnEnterProperty, value); }
    }

    public bool UpdateOnLostFocus
    {
        get { return (bool)GetValue(UpdateOnLostFocusProperty); }
        set { SetValue(UpdateOnLostFocusProperty, value); }
    }

    public bool UpdateOnMouseUp
    {
        get { return (bool)GetValue(UpdateOnMouseUpProperty); }
        set { SetValue(UpdateOnMouseUpProperty, value); }
    }

    public bool UpdateOnLeftOrRight
    {
        get { return (bool)GetValue(UpdateOnLeftOrRightProperty); }
        set { SetValue(UpdateOnLeftOrRightProperty, value); }
    }

    public bool UpdateOnLeftMouseUp
    {
        get { return (bool)GetValue(UpdateOnLeftMouseUpProperty); }
        set { SetValue(UpdateOnLeftMouseUpProperty, value); }
    }

    public bool UpdateOnRightMouseUp
    {
        get { return (bool)GetValue(UpdateOnRightMouseUpProperty); }
        set { SetValue(UpdateOnRightMouseUpProperty, value); }
    }

    /// <summary>
    /// Dependency property values can be set before AssociatedObject exists, when every Configure
    /// call returns early, so this is where those values are first applied.
    /// </summary>
    protected override void OnAttached()
    {
        base.OnAttached();

        ConfigureUpdateOnMouseWheel();
        ConfigureUpdateOnSpin();
        ConfigureUpdateOnUpOrDown();
        ConfigureUpdateOnEnter();
        ConfigureUpdateOnLostFocus();
        ConfigureResetOnLostFocus();
        ConfigureUpdateOnMouseUp();
        ConfigureUpdateOnLeftOrRight();
        ConfigureUpdateOnLeftMouseUp();
        ConfigureUpdateOnRightMouseUp();

        // Set after the Configure calls, so no call during attach takes an unhook branch. This
        // keeps every counter from going below zero.
        _attached = true;
    }

    private void ConfigureResetOnLostFocus()
    {
        if (AssociatedObject == null)
        {
            return;
        }

        if (_attached)
        {
            UnhookPreviewLostKeyboardFocus();
        }
    }

    /// <summary>
    /// Same shape as the other Configure methods: nothing before attach, hook on true, unhook on
    /// false only after attach, so a false value at attach never decrements a counter it never
    /// raised.
    /// </summary>
    private void ConfigureUpdateOnEnter()
    {
        if (AssociatedObject == null)
        {
            return;
        }

        if (UpdateOnEnter)
        {
            HookPreviewKeyDown();
        }
        else
        {
            if (_attached)
            {
                UnhookPreviewKeyDown();
            }
        }
    }

    /// <summary>
    /// Raises or lowers the same counter as ConfigureUpdateOnMouseUp and
    /// ConfigureUpdateOnRightMouseUp, so turning this flag off keeps the handler while either of
    /// those is still on.
    /// </summary>
    private void ConfigureUpdateOnLeftMouseUp()
    {
        if (AssociatedObject == null)
        {
            return;
        }

        if (UpdateOnLeftMouseUp)
        {
            HookPreviewMouseUp();
        }
        else
        {
            if (_attached)
            {
                UnHookPreviewMouseUp();
            }
        }
    }

    private void ConfigureUpdateOnLeftOrRight()
    {
        if (AssociatedObject == null)
        {
            return;
        }

        if (UpdateOnLeftOrRight)
        {
            HookEditValueChange();
        }
        else
        {
            if (_attached)
            {
                UnHookEditValueChange();
            }
        }
    }

    /// <summary>
    /// Runs on every UpdateOnLostFocus change and at attach, but for a non-ButtonEdit it never
    /// reaches the hook or unhook calls.
    /// </summary>
    private void ConfigureUpdateOnLostFocus()
    {
        if (AssociatedObject == null)
        {
            return;
        }

        var associatedObject = AssociatedObject;

        // UpdateOnLostFocus is acted on only when the editor is a ButtonEdit. Other editors never
        // hook focus loss.
        if (associatedObject is ButtonEdit buttonEdit)
        {
            if (UpdateOnLostFocus)
            {
                HookPreviewLostKeyboardFocus();
            }
            else
            {
                if (_attached)
                {
                    UnhookPreviewLostKeyboardFocus();
                }
            }
        }
    }

    private void ConfigureUpdateOnMouseUp()
    {
        if (AssociatedObject == null)
        {
            return;
        }

        if (UpdateOnMouseUp)
        {
            HookPreviewMouseUp();
        }
        else
        {
            if (_attached)
            {
                UnHookPreviewMouseUp();
            }
        }
    }

    /// <summary>
    /// Hooks the wheel handler for every editor type, but the handler acts only for a ButtonEdit or
    /// a TrackBarEdit.
    /// </summary>
    private void ConfigureUpdateOnMouseWheel()
    {
        if (AssociatedObject == null)
        {
            return;
        }

        var associatedObject = AssociatedObject;

        if (UpdateOnMouseWheel)
        {
            HookPreviewMouseWheel();

            // Turns off the editor's own wheel spinning, so the only wheel spin is the one
            // PreviewMouseWheel performs.
            if (associatedObject is ButtonEdit buttonEdit)
            {
                // Only set when the flag turns on; turning the flag off unhooks the handler
                // without touching this property.
                buttonEdit.AllowSpinOnMouseWheel = false;
            }
        }
        else
        {
            if (_attached)
            {
                UnhookPreviewMouseWheel();
            }
        }
    }

    private void ConfigureUpdateOnRightMouseUp()
    {
        if (AssociatedObject == null)
        {
            return;
        }

        if (UpdateOnRightMouseUp)
        {
            HookPreviewMouseUp();
        }
        else
        {
            if (_attached)
            {
                UnHookPreviewMouseUp();
            }
        }
    }

    /// <summary>
    /// Spin, up/down and left/right each add one to the EditValueChanged counter, so all three on
    /// gives a count of 3.
    /// </summary>
    private void ConfigureUpdateOnSpin()
    {
        if (AssociatedObject == null)
        {
            return;
        }

        if (UpdateOnSpin)
        {
            HookEditValueChange();
        }
        else
        {
            if (_attached)
            {
                UnHookEditValueChange();
            }
        }
    }

    private void ConfigureUpdateOnUpOrDown()
    {
        if (AssociatedObject == null)
        {
            return;
        }

        if (UpdateOnUpOrDown)
        {
            HookEditValueChange();
        }
        else
        {
            if (_attached)
            {
                UnHookEditValueChange();
            }
        }
    }

    /// <summary>
    /// The first hook subscribes and later hooks only count. Unhooking removes the handler only
    /// when the count returns to 0.
    /// </summary>
    private void HookEditValueChange()
    {
        // Example: UpdateOnSpin on takes the count from 0 to 1 and subscribes; UpdateOnUpOrDown on
        // then takes it to 2 with no second subscription.
        if (Interlocked.Increment(ref _editValueChangedHooks) == 1)
        {
            AssociatedObject.EditValueChanged += WhenEditValueChanges;
        }
    }

    private void HookPreviewKeyDown()
    {
        if (Interlocked.Increment(ref _previewKeyDownHooks) == 1)
        {
            AssociatedObject.PreviewKeyDown += PreviewKeyDown;
        }
    }

    private void HookPreviewLostKeyboardFocus()
    {
        if (Interlocked.Increment(ref _previewLostKeyboardFocus) == 1)
        {
            AssociatedObject.PreviewLostKeyboardFocus += PreviewLostKeyboardFocus;
        }
    }

    /// <summary>
    /// Example: UpdateOnLeftMouseUp and UpdateOnRightMouseUp both on give a count of 2 and one
    /// PreviewMouseUp subscription.
    /// </summary>
    private void HookPreviewMouseUp()
    {
        if (Interlocked.Increment(ref _previewMouseUpHooks) == 1)
        {
            AssociatedObject.PreviewMouseUp += PreviewMouseUp;
        }
    }

    private void HookPreviewMouseWheel()
    {
        if (Interlocked.Increment(ref _previewMouseWheelHooks) == 1)
        {
            AssociatedObject.PreviewMouseWheel += PreviewMouseWheel;
        }
    }

    /// <summary>
    /// Any key other than Enter returns at once, and the event is never marked handled here.
    /// </summary>
    private void PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Enter)
        {
            return;
        }

        if (sender is not BaseEdit editor)
        {
            return;
        }

        // The flag is read again at fire time instead of trusting that the handler is hooked only
        // while it is true.
        if (UpdateOnEnter)
        {
            // Enter is not marked handled, so the editor and its parents still receive it.
            editor.UpdateBindingSource(BaseEdit.EditValueProperty);
        }
    }

    /// <summary>
    /// Runs for each focus change that leaves the editor during the preview stage.
    /// </summary>
    private void PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        if (sender is not BaseEdit editor)
        {
            return;
        }

        if (UpdateOnLostFocus)
        {
            // The preview stage runs before focus has left, so the source is updated while the
            // editor still holds focus.
            editor.UpdateBindingSource(BaseEdit.EditValueProperty);
        }
    }

    /// <summary>
    /// The three checks are independent, so one release can push more than once. Example:
    /// UpdateOnMouseUp and UpdateOnLeftMouseUp both true and a left release push twice; a right
    /// release pushes once.
    /// </summary>
    private void PreviewMouseUp(object sender, MouseButtonEventArgs e)
    {
        var editor = sender as BaseEdit;

        if (UpdateOnMouseUp)
        {
            editor!.UpdateBindingSource(BaseEdit.EditValueProperty);
        }

        if (UpdateOnLeftMouseUp && e.ChangedButton == MouseButton.Left)
        {
            editor!.UpdateBindingSource(BaseEdit.EditValueProperty);
        }

        if (UpdateOnRightMouseUp && e.ChangedButton == MouseButton.Right)
        {
            editor!.UpdateBindingSource(BaseEdit.EditValueProperty);
        }
    }

    /// <summary>
    /// A sender that is neither ButtonEdit nor TrackBarEdit returns without setting Handled, so the
    /// wheel event keeps routing normally.
    /// </summary>
    private void PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        var buttonEdit = sender as ButtonEdit;
        var trackBarEdit = sender as TrackBarEdit;

        if (buttonEdit == null && trackBarEdit == null)
        {
            return;
        }

        if (buttonEdit != null && UpdateOnMouseWheel)
        {
            // handle this event and set the value
            var notches = System.Math.Sign(e.Delta);
            // Math.Sign maps Delta to -1, 0 or 1. Example: Delta 120 gives 1 and SpinUp; Delta
            // -120 gives -1 and SpinDown; Delta 0 also takes SpinDown.
            if (notches <= 0)
            {
                buttonEdit.SpinDown();
            }
            else
            {
                buttonEdit.SpinUp();
            }

            // The push follows the spin so the source gets the value just produced by SpinUp or
            // SpinDown.
            buttonEdit.UpdateBindingSource(BaseEdit.EditValueProperty);
            // Marking the preview handled keeps the bubbling MouseWheel from reaching parent
            // elements.
            e.Handled = true;
        }

        if (trackBarEdit != null && UpdateOnMouseWheel)
        {
            // handle this event and set the value
            var notches = System.Math.Sign(e.Delta);

            // Same sign test as the ButtonEdit branch, so a Delta of 0 lowers Value by 1.
            if (notches <= 0)
            {
                // A fixed step of 1 per wheel event, whatever the size of Delta.
                trackBarEdit.Value -= 1;
            }
            else
            {
                trackBarEdit.Value += 1;
            }

            // Pushed after Value changes; the EditValueChanged path may also push for this change
            // when UpdateOnSpin is on and the pointer is over the editor with both buttons up.
            trackBarEdit.UpdateBindingSource(BaseEdit.EditValueProperty);
            e.Handled = true;
        }
    }

    /// <summary>
    /// Example: with spin and up/down on (count 2), turning spin off drops the count to 1 and keeps
    /// the handler; turning up/down off too reaches 0 and removes it.
    /// </summary>
    private void UnHookEditValueChange()
    {
        if (Interlocked.Decrement(ref _editValueChangedHooks) == 0)
        {
            AssociatedObject.EditValueChanged -= WhenEditValueChanges;
        }
    }

    private void UnhookPreviewKeyDown()
    {
        if (Interlocked.Decrement(ref _previewKeyDownHooks) == 0)
        {
            AssociatedObject.PreviewKeyDown -= PreviewKeyDown;
        }
    }

    private void UnhookPreviewLostKeyboardFocus()
    {
        if (Interlocked.Decrement(ref _previewLostKeyboardFocus) == 0)
        {
            AssociatedObject.PreviewLostKeyboardFocus -= PreviewLostKeyboardFocus;
        }
    }

    private void UnHookPreviewMouseUp()
    {
        if (Interlocked.Decrement(ref _previewMouseUpHooks) == 0)
        {
            AssociatedObject.PreviewMouseUp -= PreviewMouseUp;
        }
    }

    private void UnhookPreviewMouseWheel()
    {
        if (Interlocked.Decrement(ref _previewMouseWheelHooks) == 0)
        {
            AssociatedObject.PreviewMouseWheel -= PreviewMouseWheel;
        }
    }

    /// <summary>
    /// Receives changes from every cause, typing included; it works out the cause from the current
    /// mouse and keyboard state, not from the event arguments.
    /// </summary>
    private void WhenEditValueChanges(object? sender, EditValueChangedEventArgs e)
    {
        if (sender is not BaseEdit editor)
        {
            return;
        }

        // Counts as a spin only while the left button is held over the editor and the element
        // under the mouse sits inside a SpinButton.
        if (UpdateOnSpin && Mouse.LeftButton == MouseButtonState.Pressed && editor.IsMouseOver)
        {
            // Starts from the element under the pointer, not from the event source, since
            // EditValueChanged carries no mouse position.
            var originalSource = Mouse.DirectlyOver as DependencyObject;
            // VisualTreeHelper.GetParent accepts only Visual or Visual3D, so the walk stops at any
            // other kind of element.
            while (originalSource != null && (originalSource is not SpinButton &&
                                              (originalSource is Visual || originalSource is Visual3D)))
            {
                originalSource = VisualTreeHelper.GetParent(originalSource);
            }

            // Non-null means the walk stopped early, on a SpinButton or on an element that is
            // neither Visual nor Visual3D; reaching the tree root gives null.
            var isOnSpinButton = originalSource != null;

            if (isOnSpinButton)
            {
                editor.UpdateBindingSource(BaseEdit.EditValueProperty);
            }
        }
        else
        {
            // When both arrow-key flags are on, the binding is pushed at most once. Example: Up
            // and Left held together push once.
            var updated = false;

            // Reached when UpdateOnSpin is off, the left button is up, or the pointer is not over
            // the editor. Example: UpdateOnSpin on and a left-button drag outside the editor still
            // reaches the arrow-key checks here.
            if (UpdateOnUpOrDown)
            {
                // Keyboard.IsKeyDown reads the key state at the moment the value changes. The
                // change is credited to an arrow key only if that key is still held.
                var up = Keyboard.IsKeyDown(Key.Up);
                var down = Keyboard.IsKeyDown(Key.Down);

                if (up || down)
                {
                    editor.UpdateBindingSource(BaseEdit.EditValueProperty);
                    updated = true;
                }
            }

            // Example: Left held with UpdateOnUpOrDown off and UpdateOnLeftOrRight on pushes here;
            // with both flags on and Down held, the Up/Down branch already pushed and this one is
            // skipped.
            if (!updated && UpdateOnLeftOrRight)
            {
                var left = Keyboard.IsKeyDown(Key.Left);
                var right = Keyboard.IsKeyDown(Key.Right);

                if (left || right)
                {
                    editor.UpdateBindingSource(BaseEdit.EditValueProperty);
                }
            }
        }

        // Non-TrackBarEdit editors stop here, after at most one push from the checks above.
        if (editor is not TrackBarEdit trackBarEdit)
        {
            return;
        }

        // For a TrackBarEdit, value changes made while the pointer is over it with neither left
        // nor right button held are also pushed.
        if (UpdateOnSpin)
        {
            // Buttons released means a wheel or keyboard change, not a drag of the thumb. This
            // check runs after the arrow-key checks, so a change made by an arrow key while
            // hovered can be pushed a second time here.
            if (trackBarEdit.IsMouseOver && Mouse.LeftButton == MouseButtonState.Released &&
                Mouse.RightButton == MouseButtonState.Released)
            {
                editor.UpdateBindingSource(BaseEdit.EditValueProperty);
            }
        }
    }
}
