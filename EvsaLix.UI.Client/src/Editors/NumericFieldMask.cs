/*
 * Attached properties on NumericField that derive its Mask from a maximum, a decimal count, a unit
 * label and a negative-number flag. Changing any of the four runs UpdateMask again. UpdateMask
 * builds the numeric part with GetMask, appends the units and optionally ';', and writes the
 * result into NumericField.Mask.
 */
using DevExpress.Xpf.Editors;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace EvsaLix.UI.Editors
{
  public static class NumericFieldMask
  {
    public static readonly DependencyProperty UnitsProperty =
        DependencyProperty.RegisterAttached(
            "Units",
            typeof(string),
            typeof(NumericFieldMask),
            new PropertyMetadata(null, UpdateMask));

    public static readonly DependencyProperty MaximumProperty =
        DependencyProperty.RegisterAttached(
            "Maximum",
            typeof(double),
            typeof(NumericFieldMask),
            new PropertyMetadata(double.MaxValue, UpdateMask));

    public static readonly DependencyProperty DecimalsProperty =
        DependencyProperty.RegisterAttached(
            "Decimals",
            typeof(int),
            typeof(NumericFieldMask),
            new PropertyMetadata(0, UpdateMask));

    public static readonly DependencyProperty AllowNegativeProperty =
        DependencyProperty.RegisterAttached(
            "AllowNegative",
            typeof(bool),
            typeof(NumericFieldMask),
            new PropertyMetadata(true, UpdateMask));

    public static bool GetAllowNegative(NumericField element)
    {
      return (bool)element.GetValue(AllowNegativeProperty);
    }

    public static int GetDecimals(NumericField element)
    {
      return (int)element.GetValue(DecimalsProperty);
    }

    public static double GetMaximum(NumericField element)
    {
      return (double)element.GetValue(MaximumProperty);
    }

    public static string GetUnits(NumericField element)
    {
      return (string)element.GetValue(UnitsProperty);
    }

    public static void SetAllowNegative(NumericField element, bool value)
    {
      element.SetValue(AllowNegativeProperty, value);
    }

    public static void SetDecimals(NumericField element, int value)
    {
      element.SetValue(DecimalsProperty, value);
    }

    public static void SetMaximum(NumericField element, double value)
    {
      element.SetValue(MaximumProperty, value);
    }

    public static void SetUnits(NumericField element, string value)
    {
      element.SetValue(UnitsProperty, value);
    }

    private static void UpdateMask(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (!(d is NumericField editor))
      {
        return;
      }

      string mask;
      // A negative decimal count is treated as 0.
      var decimalPrecision = Math.Max(0, GetDecimals(editor));
      if (decimalPrecision == 0)
      {
        // The maximum is clamped into the int range before the cast. The default double.MaxValue
        // therefore becomes int.MaxValue, giving the mask '#########0', instead of an out-of-range
        // conversion.
        var max = (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, GetMaximum(editor)));
        mask = max.GetMask(0);
      }
      else
      {
        // With decimals, the double overload receives the maximum as is, so the default
        // double.MaxValue yields 308 '#' placeholders.
        var max = GetMaximum(editor);
        mask = max.GetMask(decimalPrecision);
      }

      var units = GetUnits(editor);

      // Null units concatenate as an empty string, which leaves a trailing space. For example,
      // Maximum 500, Decimals 2 and Units 'kg' give '##0.00 kg'.
      mask += " " + units;

      // AllowNegative changes only the mask through this suffix; the field's Minimum is not
      // touched.
      if (!GetAllowNegative(editor))
      {
        mask += ";";
      }

      // SetCurrentValue changes the effective Mask without replacing a binding or local value set
      // on it.
      editor.SetCurrentValue(NumericField.MaskProperty, mask);
    }
  }
}
