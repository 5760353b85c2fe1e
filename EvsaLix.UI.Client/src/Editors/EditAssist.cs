/*
 * Adds attached properties to DevExpress TextEdit editors that select all text on a double or
 * triple click, reload the value from its binding source on focus loss, and choose which user
 * actions push EditValue to its binding source. Each property's change callback hooks or unhooks
 * static event handlers on the edit. Hooking goes through per-edit counters, so several properties
 * or flags can share one handler and it stays attached while any of them still needs it. The
 * handlers read the edit's attached values again when an event fires, then call
 * UpdateBindingSource to push the value or UpdateBindingTarget to reload it.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using UpdateTrigger = EvsaLix.UI.Editors.UpdateDeferModes;

namespace EvsaLix.UI.Editors
{
    /// <summary>
    /// Keeps no per-instance state: the attached values live on each edit, and the hook counts live
    /// in static tables keyed by edit.
    /// </summary>
    public static class EditAssist
    {
        public static EditClickMode GetDoubleClickMode(TextEdit element)
        {
            return (EditClickMode)element.GetValue(DoubleClickModeProperty);
        }

        public static bool GetResetOnLostFocus(TextEdit element)
        {
            return (bool)element.GetValue(ResetOnLostFocusProperty);
        }

        public static EditClickMode GetTripleClickMode(TextEdit element)
        {
            return (EditClickMode)element.GetValue(TripleClickModeProperty);
        }

        /// <summary>
        /// UpdateTrigger is an alias of UpdateDeferModes, so the value is a flag set tested with
        /// HasFlag by the handlers below.
        /// </summary>
        public static UpdateTrigger GetUpdateDeferModes(TextEdit element)
        {
            return (UpdateTrigger)element.GetValue(UpdateDeferModesProperty);
        }

        public static void SetDoubleClickMode(TextEdit element, EditClickMode value)
        {
            element.SetValue(DoubleClickModeProperty, value);
        }

        public static void SetResetOnLostFocus(TextEdit element, bool value)
        {
            element.SetValue(ResetOnLostFocusProperty, value);
        }

        /// <summary>
        /// Unlike its getter, this setter accepts any DependencyObject, but the change callback
        /// returns early for anything that is not a TextEdit, so on other elements the value is
        /// stored and nothing is hooked.
        /// </summary>
        public static void SetTripleClickMode(DependencyObject element, EditClickMode value)
        {
            element.SetValue(TripleClickModeProperty, value);
        }

        public static void SetUpdateDeferModes(DependencyObject element, UpdateTrigger value)
        {
            element.SetValue(UpdateDeferModesProperty, value);
        }

        /// <summary>
        /// Each table maps an edit to how many active settings need one handler; the handler is
        /// attached when the count goes from 0 to 1 and detached when it falls back to 0.
        /// </summary>
        private static readonly WeakHookCounts<BaseEdit> EditValueChangeHooks =
            new WeakHookCounts<BaseEdit>();

        private static readonly WeakHookCounts<BaseEdit> PreviewKeyDownHooks =
            new WeakHookCounts<BaseEdit>();

        private static readonly WeakHookCounts<BaseEdit> PreviewLostKeyboardFocusHooks =
            new WeakHookCounts<BaseEdit>();

        private static readonly WeakHookCounts<BaseEdit> PreviewMouseUpHooks =
            new WeakHookCounts<BaseEdit>();

        private static readonly WeakHookCounts<BaseEdit> PreviewMouseWheelHooks =
            new WeakHookCounts<BaseEdit>();

        private static readonly WeakHookCounts<BaseEdit> PreviewMouseLeftButtonDownHooks =
            new WeakHookCounts<BaseEdit>();


        /// <summary>
        /// DoubleClickMode and TripleClickMode share one callback and one mouse-down hook, so
        /// setting both to a non-Disabled value leaves a count of 2 and one attached handler.
        /// </summary>
        public static readonly DependencyProperty DoubleClickModeProperty =
            DependencyProperty.RegisterAttached("DoubleClickMode", typeof(EditClickMode), typeof(EditAssist),
                new PropertyMetadata(EditClickMode.Disabled, ClickModeChangeCallback));


        public static readonly DependencyProperty TripleClickModeProperty =
            DependencyProperty.RegisterAttached("TripleClickMode", typeof(EditClickMode), typeof(EditAssist),
                new PropertyMetadata(EditClickMode.Disabled, ClickModeChangeCallback));

        /// <summary>
        /// Because the default is Unset, no change callback runs for an edit that never sets this
        /// property.
        /// </summary>
        public static readonly DependencyProperty UpdateDeferModesProperty =
            DependencyProperty.RegisterAttached("UpdateDeferModes", typeof(UpdateTrigger),
              typeof(EditAssist),
              new PropertyMetadata(UpdateTrigger.Unset, OnUpdateDeferModesChanged));

        /// <summary>
        /// This property and the LostFocus flag of UpdateDeferModes share the focus-loss hook, each
        /// holding its own count on it.
        /// </summary>
        public static readonly DependencyProperty ResetOnLostFocusProperty =
            DependencyProperty.RegisterAttached("ResetOnLostFocus", typeof(bool),
              typeof(EditAssist), new PropertyMetadata(false, OnResetOnLostFocusChanged));

        /// <summary>
        /// Every change to a non-Disabled value adds a count and every change to Disabled removes
        /// one. For example, double SelectAll (count 1), then triple SelectAll (count 2), then
        /// double Disabled (count 1) keeps the handler attached for triple clicks.
        /// </summary>
        private static void ClickModeChangeCallback(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            var edit = o as TextEdit;

            if (edit == null)
                return;

            var newMode = (EditClickMode)args.NewValue;

            if (newMode == EditClickMode.Disabled)
            {
                UnhookPreviewMouseLeftButtonDown(edit);
                return;
            }
            else
            {
                HookPreviewMouseLeftButtonDown(edit);
            }
        }

        /// <summary>
        /// If the edit has no entry yet, one is created at 0 before the increment, so the first
        /// hook for an edit always reaches 1 and subscribes.
        /// </summary>
        private static void HookEditValueChange(BaseEdit edit)
        {
            if (!EditValueChangeHooks.ContainsKey(edit))
            {
                EditValueChangeHooks.Add(edit, 0);
            }
            if (++EditValueChangeHooks[edit] == 1)
            {
                edit.EditValueChanged += WhenEditValueChanges;
            }
        }

        private static void HookPreviewKeyDown(BaseEdit edit)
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

        private static void HookPreviewLostKeyboardFocus(BaseEdit edit)
        {
            if (!PreviewLostKeyboardFocusHooks.ContainsKey(edit))
            {
                PreviewLostKeyboardFocusHooks.Add(edit, 0);
            }
            if (++PreviewLostKeyboardFocusHooks[edit] == 1)
            {
                // Both focus-loss events are attached and detached under the one count, and both
                // run the same reset-or-push logic.
                edit.PreviewLostKeyboardFocus += PreviewLostKeyboardFocus;
                edit.LostFocus += LostFocus;
            }
        }

        private static void HookPreviewMouseLeftButtonDown(BaseEdit edit)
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

        private static void HookPreviewMouseUp(BaseEdit edit)
        {
            if (!PreviewMouseUpHooks.ContainsKey(edit))
            {
                PreviewMouseUpHooks.Add(edit, 0);
            }
            if (++PreviewMouseUpHooks[edit] == 1)
            {
                edit.PreviewMouseUp += PreviewMouseUp;
            }
        }

        private static void HookPreviewMouseWheel(BaseEdit edit)
        {
            if (!PreviewMouseWheelHooks.ContainsKey(edit))
            {
                PreviewMouseWheelHooks.Add(edit, 0);
            }
            if (++PreviewMouseWheelHooks[edit] == 1)
            {
                edit.PreviewMouseWheel += PreviewMouseWheel;


                // The editor's own wheel spinning is turned off here because PreviewMouseWheel
                // spins the value itself.
                if (edit is ButtonEdit buttonEdit)
                {
                    buttonEdit.AllowSpinOnMouseWheel = false;
                }
                if (edit is TextEdit textEdit)
                {
                    textEdit.AllowSpinOnMouseWheel = false;
                }
            }
        }

        /// <summary>
        /// Attached only while UpdateDeferModes is Unset, it pushes EditValue to the source on
        /// every change, with no deferral.
        /// </summary>
        private static void ImmediateValueChangeHandler(object sender, EditValueChangedEventArgs e)
        {
            if (sender is TextEdit edit)
            {
                edit.UpdateBindingSource(BaseEdit.EditValueProperty);
            }
        }

        /// <summary>
        /// ResetOnLostFocus takes precedence: when it is true the edit reloads from its source,
        /// discarding the edit, and the LostFocus flag's push is skipped.
        /// </summary>
        private static void LostFocus(object sender, RoutedEventArgs e)
        {
            if (!(sender is TextEdit edit))
                return;

            if (GetResetOnLostFocus(edit))
            {
                edit.UpdateBindingTarget(BaseEdit.EditValueProperty);
            }
            else if (
              GetUpdateDeferModes(edit).HasFlag(UpdateTrigger.LostFocus))
            {
                edit.UpdateBindingSource(BaseEdit.EditValueProperty);
            }
        }

        /// <summary>
        /// Reads the current value instead of e.NewValue; it is the same value here, since the
        /// callback runs after the change.
        /// </summary>
        private static void OnResetOnLostFocusChanged(DependencyObject d,
        DependencyPropertyChangedEventArgs e)
        {
            if (!(d is TextEdit edit))
                return;

            if (GetResetOnLostFocus(edit))
            {
                HookPreviewLostKeyboardFocus(edit);
            }
            else
            {
                UnhookPreviewLostKeyboardFocus(edit);
            }
        }

        private static void OnUpdateDeferModesChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            if (!(d is TextEdit edit))
                return;

            var newValue = GetUpdateDeferModes(edit);

            if (newValue == UpdateDeferModes.Unset)
            {
                // Returns before the flag diff, so hooks held by the previous flags are left as
                // they were.
                edit.EditValueChanged += ImmediateValueChangeHandler;
                return;
            }

            // Any other value defers updates, so the immediate per-change push is removed.
            edit.EditValueChanged -= ImmediateValueChangeHandler;

            // Several flags share one hook, so only a flag that turns on adds a count and only one
            // that turns off removes it; a set flag holds one count. An old Unset counts as no flags.
            var oldValue = (UpdateTrigger)e.OldValue == UpdateDeferModes.Unset ? UpdateDeferModes.Never : (UpdateTrigger)e.OldValue;
            // For example, with old = MouseUp|LostFocus and new = MouseUp|EnterPress, added is
            // EnterPress and removed is LostFocus, so MouseUp keeps its existing count and is
            // neither hooked again nor unhooked.
            var added = newValue & ~oldValue;
            var removed = oldValue & ~newValue;
            // MouseUp, LeftMouseUp and RightMouseUp all count on the PreviewMouseUp hook, and
            // UpOrDown, LeftOrRight and Spin all count on the EditValueChanged hook, so turning
            // off one of a pair still leaves the handler attached.
            if (added.HasFlag(UpdateDeferModes.MouseUp)) HookPreviewMouseUp(edit);
            else if (removed.HasFlag(UpdateDeferModes.MouseUp)) UnHookPreviewMouseUp(edit);

            if (added.HasFlag(UpdateDeferModes.EnterPress)) HookPreviewKeyDown(edit);
            else if (removed.HasFlag(UpdateDeferModes.EnterPress)) UnhookPreviewKeyDown(edit);

            if (added.HasFlag(UpdateDeferModes.UpOrDown)) HookEditValueChange(edit);
            else if (removed.HasFlag(UpdateDeferModes.UpOrDown)) UnHookEditValueChange(edit);

            if (added.HasFlag(UpdateDeferModes.LeftMouseUp)) HookPreviewMouseUp(edit);
            else if (removed.HasFlag(UpdateDeferModes.LeftMouseUp)) UnHookPreviewMouseUp(edit);

            if (added.HasFlag(UpdateDeferModes.LeftOrRight)) HookEditValueChange(edit);
            else if (removed.HasFlag(UpdateDeferModes.LeftOrRight)) UnHookEditValueChange(edit);

            if (added.HasFlag(UpdateDeferModes.LostFocus)) HookPreviewLostKeyboardFocus(edit);
            else if (removed.HasFlag(UpdateDeferModes.LostFocus)) UnhookPreviewLostKeyboardFocus(edit);

            if (added.HasFlag(UpdateDeferModes.RightMouseUp)) HookPreviewMouseUp(edit);
            else if (removed.HasFlag(UpdateDeferModes.RightMouseUp)) UnHookPreviewMouseUp(edit);

            if (added.HasFlag(UpdateDeferModes.MouseWheel)) HookPreviewMouseWheel(edit);
            else if (removed.HasFlag(UpdateDeferModes.MouseWheel)) UnhookPreviewMouseWheel(edit);

            if (added.HasFlag(UpdateDeferModes.Spin)) HookEditValueChange(edit);
            else if (removed.HasFlag(UpdateDeferModes.Spin)) UnHookEditValueChange(edit);
        }

        /// <summary>
        /// Any key other than Enter returns first, before the sender is checked.
        /// </summary>
        private static void PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
                return;

            if (!(sender is TextEdit edit))
                return;

            if (GetUpdateDeferModes(edit).HasFlag(UpdateDeferModes.EnterPress))
            {
                edit.UpdateBindingSource(BaseEdit.EditValueProperty);
            }
        }

        /// <summary>
        /// Same logic as LostFocus; both are hooked together, so one loss of focus can run it
        /// twice.
        /// </summary>
        private static void PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (!(sender is TextEdit edit))
                return;

            if (GetResetOnLostFocus(edit))
            {
                edit.UpdateBindingTarget(BaseEdit.EditValueProperty);
            }
            else if (GetUpdateDeferModes(edit).HasFlag(UpdateDeferModes.LostFocus))
            {
                edit.UpdateBindingSource(BaseEdit.EditValueProperty);
            }
        }

        private static void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only double and triple clicks go on.
            if (e.ClickCount != 2 && e.ClickCount != 3)
                return;

            if (!(sender is TextEdit edit))
                return;

            // Walks up the visual tree from the element under the mouse; if a SpinButton is an
            // ancestor, the click was on a spin button and is left alone so fast spin clicks do
            // not select the text.
            DependencyObject spinButton = Mouse.DirectlyOver as DependencyObject;

            while (spinButton != null && !(spinButton is SpinButton))
            {
                spinButton = VisualTreeHelper.GetParent(spinButton);
            }

            if (spinButton != null) return;

            // For example, with DoubleClickMode SelectAll and TripleClickMode Disabled, a second
            // click selects all, but a third click does nothing here. The event is marked handled
            // so later handlers that skip handled events do not change the selection again.
            if (e.ClickCount == 2 && GetDoubleClickMode(edit) == EditClickMode.SelectAll
              || e.ClickCount == 3 && GetTripleClickMode(edit) == EditClickMode.SelectAll)
            {
                edit.SelectAll();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Has no type check on the sender, unlike the other handlers.
        /// </summary>
        private static void PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            var edit = sender as TextEdit;

            // The three checks are independent: with MouseUp and LeftMouseUp both set, a
            // left-button release pushes the value twice, and a right-button release pushes it
            // once.
            if (GetUpdateDeferModes(edit).HasFlag(UpdateDeferModes.MouseUp))
            {
                edit.UpdateBindingSource(BaseEdit.EditValueProperty);
            }

            if (GetUpdateDeferModes(edit).HasFlag(UpdateDeferModes.LeftMouseUp)
              && e.ChangedButton == MouseButton.Left)
            {
                edit.UpdateBindingSource(BaseEdit.EditValueProperty);
            }

            if (GetUpdateDeferModes(edit).HasFlag(UpdateDeferModes.RightMouseUp)
              && e.ChangedButton == MouseButton.Right)
            {
                edit.UpdateBindingSource(BaseEdit.EditValueProperty);
            }
        }

        private static void PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!(sender is TextEdit edit))
                return;

            // The wheel is acted on only while keyboard focus is inside the edit, so scrolling
            // over an unfocused editor leaves its value alone.
            if (GetUpdateDeferModes(edit).HasFlag(UpdateDeferModes.MouseWheel)
              && edit.IsKeyboardFocusWithin)
            {
                // Only the sign of Delta counts, so a delta smaller than one notch (120), such as
                // +60, also spins up. Zero counts as down. A multi-notch delta still spins only once.
                var value = Math.Sign(e.Delta);

                if (value > 0)
                {
                    edit.SpinUp();
                }
                else
                {
                    edit.SpinDown();
                }

                // Pushes right after the spin so the source sees the new value, and marks the
                // wheel event handled so the edit and its containers do not act on it too.
                edit.UpdateBindingSource(BaseEdit.EditValueProperty);
                e.Handled = true;
            }
        }

        /// <summary>
        /// An edit with no entry is ignored; the handler is detached only when the count reaches
        /// exactly 0.
        /// </summary>
        private static void UnHookEditValueChange(BaseEdit edit)
        {
            if (EditValueChangeHooks.ContainsKey(edit))
            {
                if (--EditValueChangeHooks[edit] == 0)
                {
                    edit.EditValueChanged -= WhenEditValueChanges;
                }
            }
        }

        private static void UnhookPreviewKeyDown(BaseEdit edit)
        {
            if (PreviewKeyDownHooks.ContainsKey(edit))
            {
                if (--PreviewKeyDownHooks[edit] == 0)
                {
                    edit.PreviewKeyDown -= PreviewKeyDown;
                }
            }
        }

        private static void UnhookPreviewLostKeyboardFocus(BaseEdit edit)
        {
            if (PreviewLostKeyboardFocusHooks.ContainsKey(edit))
            {
                if (--PreviewLostKeyboardFocusHooks[edit] == 0)
                {
                    edit.PreviewLostKeyboardFocus -= PreviewLostKeyboardFocus;
                    edit.LostFocus -= LostFocus;
                }
            }
        }

        private static void UnhookPreviewMouseLeftButtonDown(BaseEdit edit)
        {
            if (PreviewMouseLeftButtonDownHooks.ContainsKey(edit))
            {
                if (--PreviewMouseLeftButtonDownHooks[edit] == 0)
                {
                    edit.PreviewMouseLeftButtonDown -= PreviewMouseLeftButtonDown;
                }
            }
        }

        private static void UnHookPreviewMouseUp(BaseEdit edit)
        {
            if (PreviewMouseUpHooks.ContainsKey(edit))
            {
                if (--PreviewMouseUpHooks[edit] == 0)
                {
                    edit.PreviewMouseUp -= PreviewMouseUp;
                }
            }
        }

        private static void UnhookPreviewMouseWheel(BaseEdit edit)
        {
            if (PreviewMouseWheelHooks.ContainsKey(edit))
            {
                if (--PreviewMouseWheelHooks[edit] == 0)
                {
                    edit.PreviewMouseWheel -= PreviewMouseWheel;
                }
            }
        }

        /// <summary>
        /// Handles the three value-change flags that share the EditValueChanged hook by working out
        /// what caused the change from the current mouse and keyboard state.
        /// </summary>
        private static void WhenEditValueChanges(object sender, EditValueChangedEventArgs e)
        {
            if (!(sender is TextEdit edit))
                return;

            // When Spin is set and the left button is down over the edit, this branch is taken and
            // the arrow-key flags in the else branch are not checked, even if no spin button is
            // found.
            if (GetUpdateDeferModes(edit).HasFlag(UpdateDeferModes.Spin) &&
            Mouse.LeftButton == MouseButtonState.Pressed && edit.IsMouseOver)
            {
                DependencyObject spinButton = Mouse.DirectlyOver as DependencyObject;

                // The walk stops at any element that is neither Visual nor Visual3D, because
                // VisualTreeHelper.GetParent accepts only those.
                while (spinButton != null && !(spinButton is SpinButton) && (spinButton is Visual ||
                  spinButton is Visual3D))
                {
                    spinButton = VisualTreeHelper.GetParent(spinButton);
                }

                if (spinButton != null)
                {
                    edit.UpdateBindingSource(BaseEdit.EditValueProperty);
                    return;
                }
            }
            else
            {
                // Keyboard.IsKeyDown reads the key state at the moment of the change. For example,
                // an Up press that spins the value pushes it, while typing a digit does not.
                if (GetUpdateDeferModes(edit).HasFlag(UpdateDeferModes.UpOrDown))
                {
                    if (Keyboard.IsKeyDown(Key.Up) || Keyboard.IsKeyDown(Key.Down))
                    {
                        edit.UpdateBindingSource(BaseEdit.EditValueProperty);
                        return;
                    }
                }

                if (GetUpdateDeferModes(edit).HasFlag(UpdateDeferModes.LeftOrRight))
                {
                    if (Keyboard.IsKeyDown(Key.Left) || Keyboard.IsKeyDown(Key.Right))
                    {
                        edit.UpdateBindingSource(BaseEdit.EditValueProperty);
                    }
                }
            }
        }
    }
}
