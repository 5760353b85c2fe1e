using System.ComponentModel.DataAnnotations;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Custom validation rules
    /// </summary>
    public interface IPropertyValidator
    {
        /// <summary>
        /// Method to store the custom validation rules
        /// </summary>
        /// <param name="value">property value</param>
        /// <param name="validationContext">validation context</param>
        /// <returns> ValidationResult object</returns>
        ValidationResult Validate(object value, ValidationContext validationContext);
    }
}
