using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;

namespace EvsaLix.UI.Converters;


/// <summary>
/// This mirrors EnumToVisibilityConverter except that a match hides the element and a non-match
/// shows it.
/// </summary>
public class EnumToInverseVisibilityConverter : MarkupExtension, IValueConverter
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
    /// Initializes a new instance of the <see cref="EnumToInverseVisibilityConverter"/> class.
    /// </summary>
    public EnumToInverseVisibilityConverter() { Collapse = true; }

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
    /// The collapse state if the value passed into this method is the enum value defined by this instance,
    /// or <see cref="Visibility.Visible"/> if the value is not the same.
    /// </returns>
    public object Convert( object? value, Type targetType, object? parameter, CultureInfo culture )
    {
        var parameterType = parameter?.GetType();
        object? enumValue = parameter;

        if( value is null )
        {
            // A null or non-enum source hides the element, just as a match does.
            return GetCollapseState();
        }

        var thisType = value.GetType();

        if( !thisType.IsEnum )
        {
            return GetCollapseState();
        }

        string? enumName = null;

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

        // A parse failure or a type mismatch hides the element too, so only a confirmed non-match
        // shows it.
        return Equals( value, enumValue ) ? GetCollapseState() : Visibility.Visible;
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

            // Hidden or Collapsed writes the parameter value back, because hidden means the source
            // matched.
            return visValue != Visibility.Visible ? p! : Binding.DoNothing;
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
    /// A reference to this instance of <see cref="EnumToInverseVisibilityConverter"/>.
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
        return !Collapse ? Visibility.Hidden : Visibility.Collapsed;
    }

    #endregion
}
