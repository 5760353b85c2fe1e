/*
 * Attached properties that add editing behaviors to any TextBox: committing typed text on every
 * change, on Enter or on focus loss, dropping edits on focus loss, selecting all on focus or
 * double-click, and copying the selection into a bindable property. Each property's change
 * callback attaches or detaches a static handler on that text box, and the handlers read the
 * attached values again when their event fires. Key-down, lost-focus and mouse-down handlers go
 * through Hook/Unhook pairs that count requests per text box. A handler shared by two properties
 * is therefore attached once and detached only when the last request is withdrawn.
 */
namespace EvsaLix.UI.Editors;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

public static class TextBoxAssist
{
    /// <summary>
    /// Reference counts per text box, because UpdateDeferModes and ResetOnLostFocus share the
    /// lost-focus handler and both must be off before it is detached. The text boxes are held
    /// weakly, so a closed window's text boxes can still be collected.
    /// </summary>
    private static readonly WeakHookCounts<TextBox> PreviewKeyDownHooks = new WeakHookCounts<TextBox>();
    private static readonly WeakHookCounts<TextBox> PreviewLostKeyboardFocusHooks = new WeakHookCounts<TextBox>();
    private static readonly WeakHookCounts<TextBox> PreviewMouseLeftButtonDownHooks = new WeakHookCounts<TextBox>();

    /// <summary>
    /// Binds two-way by default, so when WatchSelectedText is on, the selection copied in by
    /// WhenSelectedTextChanges flows back to a bound source. A value set from the source replaces
    /// the currently selected text in the box.
    /// </summary>
    public static readonly DependencyProperty SelectedTextProperty = DependencyProperty.RegisterAttached("SelectedText",
        typeof(string), typeof(TextBoxAssist),
        new FrameworkPropertyMetadata(default(string), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            OnSelectedTextChanged));
    public static readonly DependencyProperty WatchSelectedTextProperty = DependencyProperty.RegisterAttached("WatchSelectedText", typeof(bool), typeof(TextBoxAssist), new PropertyMetadata(default(bool), OnWatchSelectedTextChanged));
    public static readonly DependencyProperty SelectAllOnFocusProperty = DependencyProperty.RegisterAttached("SelectAllOnFocus", typeof(bool), typeof(TextBoxAssist), new PropertyMetadata(default(bool), OnSelectAllOnFocusChanged));
    /// <summary>
    /// The default is Unset, and a callback runs only on a change, so an element left at the
    /// default gets no handlers from this property.
    /// </summary>
    public static readonly DependencyProperty UpdateDeferModesProperty = DependencyProperty.RegisterAttached("UpdateDeferModes", typeof(UpdateDeferModes), typeof(TextBoxAssist), new PropertyMetadata(UpdateDeferModes.Unset, OnUpdateDeferModesChanged));
    public static readonly DependencyProperty DoubleClickModeProperty = DependencyProperty.RegisterAttached("DoubleClickMode", typeof(EditClickMode), typeof(TextBoxAssist), new PropertyMetadata(EditClickMode.Disabled, ClickModeChangeCallback));
    public static readonly DependencyProperty ResetOnLostFocusProperty = DependencyProperty.RegisterAttached("ResetOnLostFocus", typeof(bool), typeof(TextBoxAssist), new PropertyMetadata(default(bool), OnResetOnLostFocusChanged));

    public static EditClickMode GetDoubleClickMode(TextBox element)
    {
        return (EditClickMode)element.GetValue(DoubleClickModeProperty);
    }

    public static bool GetResetOnLostFocus(TextBox element)
    {
        return (bool)element.GetValue(ResetOnLostFocusProperty);
    }

    public static bool GetSelectAllOnFocus(TextBox element)
    {
        return (bool)element.GetValue(SelectAllOnFocusProperty);
    }

    public static string GetSelectedText(TextBox element)
    {
        return (string)element.GetValue(SelectedTextProperty);
    }

    public static UpdateDeferModes GetUpdateDeferModes(TextBox element)
    {
        return (UpdateDeferModes)element.GetValue(UpdateDeferModesProperty);
    }

    public static bool GetWatchSelectedText(TextBox element)
    {
        return (bool)element.GetValue(WatchSelectedTextProperty);
    }

    public static void SetDoubleClickMode(TextBox element, EditClickMode value)
    {
        element.SetValue(DoubleClickModeProperty, value);
    }

    public static void SetResetOnLostFocus(TextBox element, bool value)
    {
        element.SetValue(ResetOnLostFocusProperty, value);
    }

    public static void SetSelectAllOnFocus(TextBox element, bool value)
    {
        element.SetValue(SelectAllOnFocusProperty, value);
    }

    public static void SetSelectedText(TextBox element, string value)
    {
        element.SetValue(SelectedTextProperty, value);
    }

    public static void SetUpdateDeferModes(TextBox element, UpdateDeferModes value)
    {
        element.SetValue(UpdateDeferModesProperty, value);
    }

    public static void SetWatchSelectedText(TextBox element, bool value)
    {
        element.SetValue(WatchSelectedTextProperty, value);
    }

    private static void ClickModeChangeCallback(DependencyObject o, DependencyPropertyChangedEventArgs args)
    {
        if (o is not TextBox textBox)
        {
            return;
        }

        // Any mode other than Disabled counts as a hook request. PreviewMouseLeftButtonDown then
        // checks the exact mode when a click arrives.
        var clickMode = (EditClickMode)args.NewValue;

        if (clickMode == EditClickMode.Disabled)
        {
            UnhookPreviewMouseLeftButtonDown(textBox);
        }
        else
        {
            HookPreviewMouseLeftButtonDown(textBox);
        }
    }

    /// <summary>
    /// Attaches the handler only when the count goes from 0 to 1. Later calls just raise the count,
    /// so the event never gets the same handler twice.
    /// </summary>
    private static void HookPreviewKeyDown(TextBox edit)
    {
        if (!PreviewKeyDownHooks.ContainsKey(edit))
        {
            PreviewKeyDownHooks.Add(edit, 0);
        }

        if (++PreviewKeyDownHooks[edit] == 1)
        {
            edit.PreviewKeyDown += PreviewKeyDown;
        }
    }

    private static void HookPreviewLostKeyboardFocus(TextBox edit)
    {
        if (!PreviewLostKeyboardFocusHooks.ContainsKey(edit))
        {
            PreviewLostKeyboardFocusHooks.Add(edit, 0);
        }

        if (++PreviewLostKeyboardFocusHooks[edit] == 1)
        {
            edit.PreviewLostKeyboardFocus += PreviewLostKeyboardFocus;
        }
    }

    private static void HookPreviewMouseLeftButtonDown(TextBox edit)
    {
        if (!PreviewMouseLeftButtonDownHooks.ContainsKey(edit))
        {
            PreviewMouseLeftButtonDownHooks.Add(edit, 0);
        }

        if (++PreviewMouseLeftButtonDownHooks[edit] == 1)
        {
            edit.PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDown;
        }
    }

    /// <summary>
    /// Runs on every TextChanged while the mode is Unset, so each keystroke is pushed to the
    /// binding source at once.
    /// </summary>
    private static void ImmediateValueChangeHandler(object sender, TextChangedEventArgs e)
    {
        if (sender is TextBox textBox)
        {
            textBox.UpdateBindingSource(TextBox.TextProperty);
        }
    }

    private static void OnResetOnLostFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TextBox textBox)
        {
            return;
        }

        // The callback reads the current attached value rather than e.NewValue. A hook is added
        // for true and removed for false, balancing the shared lost-focus count.
        if (GetResetOnLostFocus(textBox))
        {
            HookPreviewLostKeyboardFocus(textBox);
        }
        else
        {
            UnhookPreviewLostKeyboardFocus(textBox);
        }
    }

    private static void OnSelectAllOnFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TextBox textBox)
        {
            return;
        }

        var value = (bool)e.NewValue;

        // Attached directly without counting, since no other property uses this handler.
        if (value)
        {
            textBox.GotFocus += WhenTextBoxIsFocused;
        }
        else
        {
            textBox.GotFocus -= WhenTextBoxIsFocused;
        }
    }

    private static void OnSelectedTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TextBox textBox)
        {
            return;
        }

        // A null value is ignored and leaves the box unchanged.
        if (e.NewValue is string newText)
        {
            // Breaks the loop with WhenSelectedTextChanges. Copying the box's selection into this
            // property arrives here equal to SelectedText, so the box is not written back.
            if (newText != textBox.SelectedText)
            {
                textBox.SelectedText = newText;
            }
        }
    }

    private static void OnUpdateDeferModesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TextBox textBox)
        {
            return;
        }

        // Unset means every keystroke updates the source. Key and focus hooks are added or removed
        // only for flags that differ between the old and the new mode, so each hook is balanced.
        var oldModes = (UpdateDeferModes)e.OldValue;
        // The explicit Unset test keeps Unset from counting as either flag. For example, going
        // from EnterPress|LostFocus to LostFocus sets oldEnter and oldLost to true, removes the
        // key-down hook and leaves the lost-focus hook in place.
        var oldEnter = oldModes != UpdateDeferModes.Unset && oldModes.HasFlag(UpdateDeferModes.EnterPress);
        var oldLost = oldModes != UpdateDeferModes.Unset && oldModes.HasFlag(UpdateDeferModes.LostFocus);

        if (GetUpdateDeferModes(textBox) == UpdateDeferModes.Unset)
        {
            // Turning Unset on means no deferral, so any hook the old mode held is released below.
            textBox.TextChanged += ImmediateValueChangeHandler;

            if (oldEnter)
            {
                UnhookPreviewKeyDown(textBox);
            }

            if (oldLost)
            {
                UnhookPreviewLostKeyboardFocus(textBox);
            }
        }
        else
        {
            // Leaving Unset stops per-keystroke commits. Removing a handler that was never added
            // has no effect.
            textBox.TextChanged -= ImmediateValueChangeHandler;

            if (GetUpdateDeferModes(textBox).HasFlag(UpdateDeferModes.EnterPress))
            {
                // Hooks only for a newly added flag, so moving between two modes that both contain
                // EnterPress keeps the count at one.
                if (!oldEnter)
                {
                    HookPreviewKeyDown(textBox);
                }
            }
            else if (oldEnter)
            {
                UnhookPreviewKeyDown(textBox);
            }

            if (GetUpdateDeferModes(textBox).HasFlag(UpdateDeferModes.LostFocus))
            {
                if (!oldLost)
                {
                    HookPreviewLostKeyboardFocus(textBox);
                }
            }
            else if (oldLost)
            {
                UnhookPreviewLostKeyboardFocus(textBox);
            }
        }
    }

    private static void OnWatchSelectedTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not TextBox textBox)
        {
            return;
        }

        var value = (bool)e.NewValue;

        if (value)
        {
            textBox.SelectionChanged += WhenSelectedTextChanges;
        }
        else
        {
            textBox.SelectionChanged -= WhenSelectedTextChanges;
        }
    }

    /// <summary>
    /// Only Enter is acted on. e.Handled is left unchanged, so the key continues along its route
    /// afterwards.
    /// </summary>
    private static void PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Enter)
        {
            return;
        }

        if (sender is not TextBox textBox)
        {
            return;
        }

        // The flag is read again here because the handler can still be attached while another mode
        // is being applied.
        if (GetUpdateDeferModes(textBox).HasFlag(UpdateDeferModes.EnterPress))
        {
            textBox.UpdateBindingSource(TextBox.TextProperty);
        }
    }

    private static void PreviewLostKeyboardFocus(object sender,
        KeyboardFocusChangedEventArgs e)
    {
        if (sender is not TextBox textBox)
        {
            return;
        }

        // ResetOnLostFocus takes precedence. When it is on, the LostFocus commit is skipped even
        // if that flag is set, and Text is refreshed from its binding target side instead.
        if (GetResetOnLostFocus(textBox))
        {
            textBox.UpdateBindingTarget(TextBox.TextProperty);
        }
        else
        {
            if (GetUpdateDeferModes(textBox).HasFlag(UpdateDeferModes.LostFocus))
            {
                textBox.UpdateBindingSource(TextBox.TextProperty);
            }
        }
    }

    private static void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Only the second click of a double-click matters. Single and triple clicks pass through
        // untouched.
        if (e.ClickCount != 2)
        {
            return;
        }

        if (sender is not TextBox textBox)
        {
            return;
        }

        if ((e.ClickCount == 2) && (GetDoubleClickMode(textBox) == EditClickMode.SelectAll))
        {
            textBox.SelectAll();
            // Marking the event handled keeps the text box's own later mouse-down handling from
            // replacing the full selection.
            e.Handled = true;
        }
    }

    private static void UnhookPreviewKeyDown(TextBox edit)
    {
        if (PreviewKeyDownHooks.ContainsKey(edit))
        {
            // Decrements only for a text box that was hooked, so an unhook without a matching hook
            // leaves the count and handlers alone. The handler is removed when the count reaches
            // zero. For example, ResetOnLostFocus on makes the count 1, LostFocus deferral makes
            // it 2, ResetOnLostFocus off makes it 1 and Unset makes it 0.
            if (--PreviewKeyDownHooks[edit] == 0)
            {
                edit.PreviewKeyDown -= PreviewKeyDown;
            }
        }
    }

    private static void UnhookPreviewLostKeyboardFocus(TextBox edit)
    {
        if (PreviewLostKeyboardFocusHooks.ContainsKey(edit))
        {
            if (--PreviewLostKeyboardFocusHooks[edit] == 0)
            {
                edit.PreviewLostKeyboardFocus -= PreviewLostKeyboardFocus;
            }
        }
    }

    private static void UnhookPreviewMouseLeftButtonDown(TextBox edit)
    {
        if (PreviewMouseLeftButtonDownHooks.ContainsKey(edit))
        {
            if (--PreviewMouseLeftButtonDownHooks[edit] == 0)
            {
                edit.PreviewMouseLeftButtonDown -= PreviewMouseLeftButtonDown;
            }
        }
    }

    private static void WhenSelectedTextChanges(object sender, RoutedEventArgs e)
    {
        if (sender is not TextBox textBox)
        {
            return;
        }

        // Copies the box's current selection into the attached property. OnSelectedTextChanged
        // then finds the two equal and does not write back.
        SetSelectedText(textBox, textBox.SelectedText);
    }

    private static void WhenTextBoxIsFocused(object sender, RoutedEventArgs e)
    {
        if (sender is not TextBox textBox)
        {
            return;
        }

        // The flag is checked again at focus time, so a handler that is still attached does
        // nothing once the property is false.
        if (GetSelectAllOnFocus(textBox))
        {
            textBox.SelectAll();
        }
    }
}
