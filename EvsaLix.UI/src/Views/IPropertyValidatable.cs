using System.ComponentModel.DataAnnotations;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Interface to add custom validation rules to the property
    /// </summary>
    public interface IPropertyValidatable
    {
        /// <summary>
        /// Method to add validation rules for the property.
        /// </summary>
        /// <param name="propertyName">property name</param>
        /// <param name="validator">custom validation rules</param>
        void AddValidation(string propertyName, IPropertyValidator validator);

        /// <summary>
        /// Method to get the validation error for a property against the validator rules
        /// </summary>
        /// <param name="value">property value</param>
        /// <param name="context">validation context</param>
        /// <returns>ValidationResult object</returns>
        ValidationResult ValidateProperty(object value, ValidationContext context);
    }
}
