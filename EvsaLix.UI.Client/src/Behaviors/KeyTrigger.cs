/*
 * Runs its trigger actions when the associated element gets a KeyDown for the configured key, and
 * passes that key as the action parameter. Loaded and Unloaded are subscribed weakly at attach
 * time. Those two handlers add and remove a weak KeyDown handler, so keys are watched only while
 * the element is loaded.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace EvsaLix.UI.Behaviors;

public class KeyTrigger : TriggerBase<FrameworkElement>
{
    public Key Key { get; set; }

    protected override void OnAttached()
    {
        base.OnAttached();
        WeakEventManager<FrameworkElement, RoutedEventArgs>.AddHandler(AssociatedObject, nameof(FrameworkElement.Loaded), OnLoaded);
        WeakEventManager<FrameworkElement, RoutedEventArgs>.AddHandler(AssociatedObject, nameof(FrameworkElement.Unloaded), OnUnloaded);
    }

    private void OnLoaded(object? sender, RoutedEventArgs args)
    {
        WeakEventManager<FrameworkElement, KeyEventArgs>.AddHandler(AssociatedObject, nameof(AssociatedObject.KeyDown), OnKeyDown);
    }

    private void OnKeyDown(object? sender, KeyEventArgs e)
    {
        if (Key == e.Key)
        {
            InvokeActions(Key);
        }
    }

    private void OnUnloaded(object? sender, RoutedEventArgs args)
    {
        WeakEventManager<FrameworkElement, KeyEventArgs>.RemoveHandler(AssociatedObject, nameof(AssociatedObject.KeyDown), OnKeyDown);
    }
}
