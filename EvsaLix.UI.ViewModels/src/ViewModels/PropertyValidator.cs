using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.ViewModels
{
    /// <summary>
    /// Provides validation on a property of a view model.
    /// </summary>
    /// <typeparam name="T">The type of the backing field.</typeparam>
    public abstract class PropertyValidator<T> : IPropertyValidator
    {
        /// <summary>
        /// Validates the given value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="validationContext">The context.</param>
        /// <returns>The validation result.</returns>
        public ValidationResult Validate(object value, ValidationContext validationContext)
        {
            // A value of the wrong type fails with a fixed message before the typed check ever
            // runs.
            if (!TryConvert(value, out var convertedValue))
            {
                // The member name is attached so the error is shown on that property.
                return new ValidationResult("The type is not valid.", new List<string> { validationContext.MemberName });
            }

            var validationMessage = Validate(convertedValue);

            // A null, empty or whitespace-only message counts as success.
            if (string.IsNullOrWhiteSpace(validationMessage))
            {
                return ValidationResult.Success;
            }

            return new ValidationResult(validationMessage, new List<string> {validationContext.MemberName});
        }

        /// <summary>
        /// Attempts to convert the given value to the generic type.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="convertedValue">The converted value.</param>
        /// <returns><see langword="true"/> if the conversion is valid; otherwise, <see langword="false"/>.</returns>
        protected abstract bool TryConvert(object value, out T convertedValue);

        /// <summary>
        /// Validates the given value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The error message if the validation is not satisfied; otherwise <see langword="null"/>.</returns>
        protected abstract string Validate(T value);
    }
}
