/*
 * Selects all text in a DevExpress TextEdit on a double or triple left click, each controlled by
 * its own bindable mode. Both modes share one PreviewMouseLeftButtonDown handler, kept behind a
 * counter: the handler is subscribed when the count first reaches one and removed when it falls
 * back to zero. OnAttached applies any modes set before attachment, and after that the
 * property-changed callbacks keep the subscription current. Clicks that land inside a spin button
 * are left alone.
 */
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors;
using EvsaLix.UI.Editors;

namespace EvsaLix.UI.Behaviors;

public class EditClickBehavior : Behavior<BaseEdit>
{
    /// <summary>
    /// A change to this value re-runs UpdateDoubleClickMode on the owning behavior, so the shared
    /// handler is hooked or unhooked right away.
    /// </summary>
    public static readonly DependencyProperty DoubleClickModeProperty =
        DependencyProperty.Register(
            "DoubleClickMode",
            typeof(EditClickMode),
            typeof(EditClickBehavior),
            new PropertyMetadata(
                EditClickMode.Disabled,
                (o, args) =>
                {
                    if (o is not EditClickBehavior behavior)
                    {
                        return;
                    }

                    behavior.UpdateDoubleClickMode();
                }));

    /// <summary>
    /// Same as the double-click property, but it drives UpdateTripleClickMode.
    /// </summary>
    public static readonly DependencyProperty TripleClickModeProperty =
        DependencyProperty.Register(
            "TripleClickMode",
            typeof(EditClickMode),
            typeof(EditClickBehavior),
            new PropertyMetadata(
                EditClickMode.Disabled,
                (o, args) =>
                {
                    if (o is not EditClickBehavior behavior)
                    {
                        return;
                    }

                    behavior.UpdateTripleClickMode();
                }));

    /// <summary>
    /// Stays false until OnAttached has run both updates, so a Disabled mode at attach time never
    /// unhooks a handler that was never hooked.
    /// </summary>
    private bool _attached;
    /// <summary>
    /// Number of active hook requests; the handler stays subscribed while this is above zero.
    /// </summary>
    private int _previewMouseLeftButtonDownHooks;

    public EditClickMode DoubleClickMode
    {
        get { return (EditClickMode)GetValue(DoubleClickModeProperty); }
        set { SetValue(DoubleClickModeProperty, value); }
    }

    public EditClickMode TripleClickMode
    {
        get { return (EditClickMode)GetValue(TripleClickModeProperty); }
        set { SetValue(TripleClickModeProperty, value); }
    }

    private void HookPreviewMouseLeftButtonDown()
    {
        // Only the step from 0 to 1 subscribes, so enabling both modes still attaches the handler
        // once.
        if (Interlocked.Increment(ref _previewMouseLeftButtonDownHooks) == 1)
        {
            AssociatedObject.PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDown;
        }
    }

    private void PreviewMouseLeftButtonDown(object? sender, MouseButtonEventArgs e)
    {
        // Single clicks and higher click counts keep the edit's default behavior.
        if (e.ClickCount != 2 && e.ClickCount != 3)
        {
            return;
        }

        // The behavior can attach to any BaseEdit, but it acts only on TextEdit instances.
        if (sender is not TextEdit textEdit)
        {
            return;
        }

        // let spin button handle 2-nd click, or text selection will happen
        var originalSource = Mouse.DirectlyOver as DependencyObject;
        // Walks up from the element under the pointer until it finds a SpinButton or runs out of
        // parents; a null result means the click was elsewhere.
        while (originalSource != null && originalSource is not SpinButton)
        {
            // A content element, such as a run of text, has no visual parent.
            originalSource = (originalSource is Visual || originalSource is Visual3D)
                ? VisualTreeHelper.GetParent(originalSource)
                : LogicalTreeHelper.GetParent(originalSource);
        }

        var isOnSpinButton = originalSource != null;

        if (isOnSpinButton)
        {
            return;
        }

        // Example: a triple click with TripleClickMode SelectAll and DoubleClickMode Disabled
        // selects everything on the third press only. Marking the event handled keeps that press
        // from going on to the edit's own mouse handling.
        if ((e.ClickCount == 2 && DoubleClickMode == EditClickMode.SelectAll) ||
            (e.ClickCount == 3 && TripleClickMode == EditClickMode.SelectAll))
        {
            textEdit.SelectAll();
            e.Handled = true;
        }
    }

    private void UnhookPreviewMouseLeftButtonDown()
    {
        // Only the drop to zero unsubscribes, so turning off one mode leaves the handler in place
        // for the other.
        if (Interlocked.Decrement(ref _previewMouseLeftButtonDownHooks) == 0)
        {
            AssociatedObject.PreviewMouseLeftButtonDown -= PreviewMouseLeftButtonDown;
        }
    }

    private void UpdateDoubleClickMode()
    {
        // Changes made before attachment are picked up later by OnAttached.
        if (AssociatedObject == null)
        {
            return;
        }

        if (DoubleClickMode != EditClickMode.Disabled)
        {
            HookPreviewMouseLeftButtonDown();
        }
        else if (_attached)
        {
            UnhookPreviewMouseLeftButtonDown();
        }
    }

    private void UpdateTripleClickMode()
    {
        if (AssociatedObject == null)
        {
            return;
        }

        if (TripleClickMode != EditClickMode.Disabled)
        {
            HookPreviewMouseLeftButtonDown();
        }
        else if (_attached)
        {
            UnhookPreviewMouseLeftButtonDown();
        }
    }

    protected override void OnAttached()
    {
        base.OnAttached();

        UpdateDoubleClickMode();
        UpdateTripleClickMode();

        _attached = true;
    }
}
