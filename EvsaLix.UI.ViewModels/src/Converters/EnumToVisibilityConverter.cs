using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;

namespace EvsaLix.UI.Converters;

/// <summary>
/// Converts values from Enum values to <see cref="Visibility"/> type values.
/// </summary>
/// <remarks>
/// <para>
/// The <see cref="EnumToVisibilityConverter"/> class is used to convert values from the source to
/// <see cref="Visibility.Visible"/> when they match the specified value from the converter's binding expression.
/// </para>
/// <para>
/// The <see cref="EnumToVisibilityConverter.ConvertBack"/> method is also defined to support two-way
/// databinding.
/// </para>
/// </remarks>
#pragma warning disable MT946 // Non-compliant type member:Convert is not sealed (and doesn't have the InheritDoc attribute)
public class EnumToVisibilityConverter : MarkupExtension, IValueConverter
    #pragma warning restore MT946 // Non-compliant type member:Convert is not sealed (and doesn't have the InheritDoc attribute)
{
    #region Properties

    /// <summary>
    /// Defines the enumeration by name instead of by object.
    /// </summary>
    public string EnumString { get; set; }

    /// <summary>
    /// Defines whether this instance collapses or not when it has nothing to display.
    /// </summary>
    public bool Collapse { get; set; }

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="EnumToVisibilityConverter"/> class.
    /// </summary>
    public EnumToVisibilityConverter()
    {
        // The default is Collapsed, so a hidden element takes no layout space unless Collapse is
        // set to false.
        Collapse = true;
    }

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
    /// <see cref="Visibility.Visible"/> if the value passed into this method is the enum value defined by this instance,
    /// or the collapse state if the value is not the same.
    /// </returns>
    public object Convert( object? value, Type targetType, object? parameter, CultureInfo culture )
    {
        var parameterType = parameter?.GetType();
        object? enumValue = parameter;

        if( value is null )
        {
            // A null or non-enum source hides the element, the same as a non-match.
            return GetCollapseState();
        }

        var thisType = value.GetType();

        if( !thisType.IsEnum )
        {
            return GetCollapseState();
        }

        string? enumName = null;

        // EnumString takes precedence over the ConverterParameter.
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
                enumValue = Enum.Parse( thisType, enumName, true );
            }

            catch
            {
                return GetCollapseState();
            }
        }

        else if( parameterType != thisType )
        {
            return GetCollapseState();
        }

        // Only an exact match of both enum type and value shows the element.
        return Equals( value, enumValue ) ? Visibility.Visible : GetCollapseState();
    }

    /// <summary>
    /// Converts a <see cref="Visibility"/> value to its enumerated type representation.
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


        if( value is Visibility visValue )
        {
            // EnumString takes precedence over the ConverterParameter, as in Convert.
            object? p = EnumString ?? parameter;

            if( p is null )
            {
                return Binding.DoNothing;
            }

            var parameterType = p.GetType();

            if( !parameterType.IsEnum )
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

            // Both Hidden and Collapsed write nothing, so only Visible writes the parameter value
            // back.
            if( visValue != Visibility.Visible )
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
    /// A reference to this instance of <see cref="EnumToVisibilityConverter"/>.
    /// </returns>
    public override object ProvideValue( IServiceProvider serviceProvider )
    {
        return this;
    }

    /// <summary>
    /// Gets the visibility state for when an value is not set.
    /// </summary>
    /// <returns>
    /// <see cref="Visibility.Collapsed"/> or <see cref="Visibility.Hidden"/>, depending on
    /// the value of this instance's <see cref="Collapse"/> property.
    /// </returns>
    private Visibility GetCollapseState()
    {
        // Collapsed removes the element from layout, while Hidden keeps its space.
        return !Collapse ? Visibility.Hidden : Visibility.Collapsed;
    }

    #endregion
}
