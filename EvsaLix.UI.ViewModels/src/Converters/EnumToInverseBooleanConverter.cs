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
/// The <see cref="EnumToInverseBooleanConverter"/> class is used to convert values from the source to "false"
/// when they match the specified value from the converter's binding expression.
/// </para>
/// </remarks>
public class EnumToInverseBooleanConverter : MarkupExtension, IValueConverter
{
    #region Properties

    /// <summary>
    /// Defines the enumeration by name instead of by object.
    /// </summary>
    public string EnumString { get; set; }

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="EnumToInverseBooleanConverter"/> class.
    /// </summary>
    public EnumToInverseBooleanConverter() { }

    #endregion

    #region Methods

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
    /// <c>false</c> if the value passed into this method is the enum value defined by this instance,
    /// or <c>true</c> if the value is not the same.
    /// </returns>
    public object Convert( object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // This matches EnumToBooleanConverter except that a match gives false.
        var parameterType = parameter?.GetType();
        object? enumValue = parameter;

        if (value is null)
        {
            // A null or non-enum source also gives false, the same result as a match, so the
            // output is not a plain inverse.
            return false;
        }

        var thisType = value.GetType();

        if (!thisType.IsEnum)
        {
            return false;
        }

        string? enumName = null;

        if (EnumString is not null)
        {
            enumName = EnumString;
        }

        else if (parameterType is not null && !parameterType.IsEnum)
        {
            enumName = parameter as string;
        }

        if (enumName is not null)
        {
            try
            {
                enumValue = Enum.Parse(thisType, enumName, true);
            }

            catch
            {
                return false;
            }
        }

        else if (parameterType != thisType)
        {
            return false;
        }

        // Only a successful comparison is negated, so a parse failure or a type mismatch still
        // gives false.
        return !Equals(value, enumValue);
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

        if( value is bool boolValue )
        {
            object? p = EnumString ?? parameter;
            // A null parameter with no EnumString writes nothing back.
            var parameterType = p?.GetType();

            // EnumString, when set, takes precedence over the parameter, as in Convert.
            if( parameterType is null || !parameterType.IsEnum )
            {
                if( p is not string s )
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

            // Only false writes the value back, because false means the source matched.
            if( boolValue )
            {
                return Binding.DoNothing;
            }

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
    /// A reference to this instance of <see cref="EnumToInverseBooleanConverter"/>.
    /// </returns>
    public override object ProvideValue( IServiceProvider serviceProvider )
    {
        return this;
    }

    #endregion
}
