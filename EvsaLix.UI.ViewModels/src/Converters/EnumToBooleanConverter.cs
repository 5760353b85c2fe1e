using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;

namespace EvsaLix.UI.Converters;

#pragma warning disable MT946 // Non-compliant type member:Convert is not sealed (and doesn't have the InheritDoc attribute)
/// <summary>
/// Converts values from Enum values to <see cref="Boolean"/> type values.
/// </summary>
/// <remarks>
/// <para>
/// The <see cref="EnumToBooleanConverter"/> class is used to convert values from the source to "true"
/// when they match the specified value from the converter's binding expression.
/// </para>
/// <para>
/// The <see cref="EnumToBooleanConverter.ConvertBack"/> method is also defined to support two-way
/// databinding.
/// </para>
/// </remarks>
public class EnumToBooleanConverter : MarkupExtension, IValueConverter
{
    #region Properties

    /// <summary>
    /// Defines the enumeration by name instead of by object.
    /// </summary>
    public string EnumString { get; set; }

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="EnumToBooleanConverter"/> class.
    /// </summary>
    public EnumToBooleanConverter() { }

    #endregion

    #region Methods

    #pragma warning restore MT946 // Non-compliant type member:Convert is not sealed (and doesn't have the InheritDoc attribute)
    /// <summary>
    /// Converts a value to another value suitable for rendering.
    /// </summary>
    /// <param name="value">
    /// The value to be converted.
    /// </param>
    /// <param name="targetType">
    /// The type of the value to return.
    /// </param>
    /// <param name="parameter">
    /// The enumerated value, or its name, to compare against.
    /// </param>
    /// <param name="culture">
    /// The culture for conversion.
    /// </param>
    /// <returns>
    /// <c>true</c> if the value passed into this method is the enum value defined by this instance,
    /// or <c>false</c> if the value is not the same.
    /// </returns>
    public object Convert( object? value, Type targetType, object? parameter, CultureInfo culture )
    {
        // The parameter may be an enum value or its name as a string, and its type decides which
        // comparison is made.
        var parameterType = parameter?.GetType();
        object? enumValue = parameter;

        if( value is null )
        {
            return false;
        }

        var thisType = value.GetType();

        if( !thisType.IsEnum )
        {
            return false;
        }

        string? enumName = null;

        // EnumString takes precedence over the parameter, so a ConverterParameter is ignored once
        // EnumString is set.
        if( EnumString is not null )
        {
            enumName = EnumString;
        }

        else if( parameterType is not null && !parameterType.IsEnum )
        {
            enumName = parameter as string;
        }

        if( enumName is not null )
        {
            try
            {
                // The name is parsed against the source value's own enum type and ignores case, so
                // "Red" and "red" match the same member.
                enumValue = Enum.Parse( thisType, enumName, true );
            }

            catch
            {
                // An unknown name gives false rather than an error in the binding.
                return false;
            }
        }

        else if( parameterType != thisType )
        {
            return false;
        }

        // Equals on boxed enums compares both the type and the numeric value.
        return Equals( value, enumValue );
    }

    /// <summary>
    /// Converts a <see cref="Boolean"/> value to its enumerated type representation.
    /// </summary>
    /// <param name="value">
    /// The value to convert.
    /// </param>
    /// <param name="targetType">
    /// The type to return.
    /// </param>
    /// <param name="parameter">
    /// The enumerated parameter value to convert.
    /// </param>
    /// <param name="culture">
    /// The culture for conversion.
    /// </param>
    /// <returns>
    /// An <see cref="Object"/> that represents the enumerated value of this class' parameter.
    /// </returns>
    public object ConvertBack( object? value, Type targetType, object? parameter, CultureInfo culture )
    {
        if( !targetType.IsEnum )
        {
            return Binding.DoNothing;
        }

        // A false from the checked state returns DoNothing, so unchecking one option in a group
        // leaves the source unchanged and the newly checked option sets it.
        if( value is bool boolValue )
        {
            object? p = parameter;
            var parameterType = parameter?.GetType();

            if( parameterType is not null && !parameterType.IsEnum )
            {
                if( parameter is not string s )
                {
                    return Binding.DoNothing;
                }

                try
                {
                    p = Enum.Parse( targetType, s, true );
                }

                catch( Exception )
                {
                    return Binding.DoNothing;
                }
            }

            // EnumString is applied after the parameter, so it wins whenever both are set.
            if( EnumString is not null )
            {
                try
                {
                    p = Enum.Parse( targetType, EnumString, true );
                }

                catch( Exception )
                {
                    return Binding.DoNothing;
                }
            }

            if( !boolValue )
            {
                return Binding.DoNothing;
            }

            // When neither a parameter nor EnumString is given, this returns null.
            return p!;
        }

        return Binding.DoNothing;
    }

    /// <summary>
    /// Returns a reference to the converter hosting an instance of this markup extension.
    /// </summary>
    /// <param name="serviceProvider">
    /// The service provider.
    /// </param>
    /// <returns>
    /// A reference to this instance of <see cref="EnumToBooleanConverter"/>.
    /// </returns>
    public override object ProvideValue( IServiceProvider serviceProvider )
    {
        return this;
    }

    #endregion
}
