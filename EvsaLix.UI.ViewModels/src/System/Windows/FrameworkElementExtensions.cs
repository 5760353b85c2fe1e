namespace System.Windows
{
    public static class FrameworkElementExtensions
    {
        /// <summary>
        /// Attempts to update the binding source associated with the specified dependency property.
        /// </summary>
        /// <param name="element">The element on which to look for the specified binding</param>
        /// <param name="property">The property to which the source will be pushing data.</param>
        /// <returns>True if the binding exists, otherwise False</returns>
        public static bool TryUpdateBindingSource(this FrameworkElement element, DependencyProperty property)
        {
            // GetBindingExpression returns null when the property has no Binding, which is the
            // false case here.
            var bindingExpression = element.GetBindingExpression(property);
            if (bindingExpression == null) { return false; }
            bindingExpression.UpdateSource();
            return true;
        }
   
        /// <summary>
        /// Attempts to update the binding target associated with the specified dependency property.
        /// </summary>
        /// <param name="element">The element on which to look for the specified binding</param>
        /// <param name="property">The property to which the target will be applying data.</param>
        /// <returns>True if the binding exists, otherwise False</returns>
        public static bool TryUpdateBindingTarget(this FrameworkElement element, DependencyProperty property)
        {
            var bindingExpression = element.GetBindingExpression(property);
            if (bindingExpression == null) { return false; }
            bindingExpression.UpdateTarget();
            return true;
        }

        /// <summary>
        /// Updates the binding source associated with the specified dependency property.
        /// </summary>
        /// <param name="element">The element on which to look for the specified binding</param>
        /// <param name="property">The property to which the source will be pushing data.</param>
        public static void UpdateBindingSource(this FrameworkElement element, DependencyProperty property)
        {
            // Quietly does nothing when no binding exists; use the Try variant to learn whether
            // anything was pushed.
            var bindingExpression = element.GetBindingExpression(property);
            bindingExpression?.UpdateSource();
        }

        /// <summary>
        /// Updates the binding target associated with the specified dependency property.
        /// </summary>
        /// <param name="element">The element on which to look for the specified binding</param>
        /// <param name="property">The property to which the target will be applying data.</param>
        public static void UpdateBindingTarget(this FrameworkElement element, DependencyProperty property)
        {
            var bindingExpression = element.GetBindingExpression(property);
            bindingExpression?.UpdateTarget();
        }
    }
}
