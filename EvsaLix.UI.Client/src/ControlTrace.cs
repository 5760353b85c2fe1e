/*
 * Defines an attached string property, TraceId, that any DependencyObject can carry, defaulting to
 * null, with the usual static getter and setter pair for use from XAML or code.
 */
using System.Windows;

namespace EvsaLix.UI
{
    public static class ControlTrace
    {
        public static readonly DependencyProperty TraceIdProperty =
            DependencyProperty.RegisterAttached(
                "TraceId",
                typeof(string),
                typeof(ControlTrace),
                new PropertyMetadata(null));

        public static string GetTraceId(DependencyObject element)
        {
            return (string)element.GetValue(TraceIdProperty);
        }

        public static void SetTraceId(DependencyObject element, string value)
        {
            element.SetValue(TraceIdProperty, value);
        }
    }
}
