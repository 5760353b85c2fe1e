using System;
using System.ComponentModel.DataAnnotations;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.ViewModels
{
    /// <summary>
    /// Defines a validation attribute that can integrate with outside components.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class PropertyValidationAttribute : ValidationAttribute
    {
        /// <summary>
        /// Validates the value using the specified validation context.
        /// </summary>
        /// <param name="value">Value to validate.</param>
        /// <param name="validationContext">Context information for validation.</param>
        /// <returns></returns>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Members on objects that do not implement IPropertyValidatable always pass.
            if (!(validationContext.ObjectInstance is IPropertyValidatable validatable))
            {
                return ValidationResult.Success;
            }

            // The value is passed to the instance, so the attribute holds no rule of its own.
            return validatable.ValidateProperty(value, validationContext);
        }
    }
}
