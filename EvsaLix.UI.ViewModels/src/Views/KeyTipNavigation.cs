using System.Windows;

namespace EvsaLix.UI.Views;

/// <summary>
/// Provides custom attached commands for key tip navigation maintained as
/// attached properties in the tip controls for performance reasons because
/// of the tightly defined behavior that does not need to be customized.
/// </summary>
public static class KeyTipNavigation
{
    /// <summary>
    /// Identifies the FocusOnKeyTipNavigated attached property.
    /// </summary>
    public static readonly DependencyProperty FocusOnKeyTipNavigatedProperty =
        DependencyProperty.RegisterAttached("FocusOnKeyTipNavigated", typeof(bool), typeof(KeyTipNavigation),
            new PropertyMetadata(false));

    /// <summary>
    /// Gets the value of the FocusOnKeyTipNavigated attached property.
    /// </summary>
    public static bool GetFocusOnKeyTipNavigated(DependencyObject element)
    {
        // The unboxing cast relies on the property being registered as bool with a bool default.
        return (bool)element.GetValue(FocusOnKeyTipNavigatedProperty);
    }

    /// <summary>
    /// Sets the value of the FocusOnKeyTipNavigated attached property.
    /// </summary>
    public static void SetFocusOnKeyTipNavigated(DependencyObject element, bool value)
    {
        element.SetValue(FocusOnKeyTipNavigatedProperty, value);
    }
}
