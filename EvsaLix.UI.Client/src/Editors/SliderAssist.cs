/*
 * Attached behaviors for a Slider that push its Value to the binding source at chosen moments.
 * WatchEditValue hooks ValueChanged and pushes on each change. DelayUpdateOnDrag hooks the
 * left-button release and pushes there. While DelayUpdateOnDrag is set, the ValueChanged path also
 * skips updates when the mouse is over a Thumb, so a drag is committed once on release. Each
 * change callback adds or removes its handler as its flag turns on or off.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace EvsaLix.UI.Editors
{
  public static class SliderAssist
  {
    public static readonly DependencyProperty DelayUpdateOnDragProperty =
        DependencyProperty.RegisterAttached(
            "DelayUpdateOnDrag",
            typeof(bool),
            typeof(SliderAssist),
            new PropertyMetadata(false, OnDelayUpdateOnDragChanged));

    public static readonly DependencyProperty WatchEditValueProperty =
        DependencyProperty.RegisterAttached(
            "WatchEditValue",
            typeof(bool),
            typeof(SliderAssist),
            new PropertyMetadata(false, OnWatchEditValueChanged));

    public static bool GetDelayUpdateOnDrag(Slider element)
    {
      return (bool)element.GetValue(DelayUpdateOnDragProperty);
    }

    public static bool GetWatchEditValue(DependencyObject element)
    {
      return (bool)element.GetValue(WatchEditValueProperty);
    }

    public static void SetDelayUpdateOnDrag(Slider element, bool value)
    {
      element.SetValue(DelayUpdateOnDragProperty, value);
    }

    public static void SetWatchEditValue(DependencyObject element, bool value)
    {
      element.SetValue(WatchEditValueProperty, value);
    }

    private static void OnDelayUpdateOnDragChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (!(d is Slider slider))
      {
        return;
      }

      if (GetDelayUpdateOnDrag(slider))
      {
        slider.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
      }
      else
      {
        slider.PreviewMouseLeftButtonUp -= OnPreviewMouseLeftButtonUp;
      }
    }

    private static void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      if (!(sender is Slider slider))
      {
        return;
      }

      if (GetDelayUpdateOnDrag(slider))
      {
        slider.UpdateBindingSource(RangeBase.ValueProperty);
      }
    }

    private static void OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
      if (!(sender is Slider slider))
      {
        return;
      }

      if (GetDelayUpdateOnDrag(slider))
      {
        // Walks up the visual tree from the element under the mouse until it finds a Thumb, runs
        // out of parents, or reaches a non-Visual element. Running out leaves d null, meaning no
        // Thumb was found. A Thumb or a non-Visual element leaves d non-null, and the update is
        // skipped.
        DependencyObject d = Mouse.DirectlyOver as DependencyObject;
        while (d != null && !(d is Thumb) && d is Visual)
        {
          d = VisualTreeHelper.GetParent(d);
        }
        var enforceIsDragging = d != null;
        if (enforceIsDragging)
        {
          return;
        }
      }

      // Reached when the delay is off or the mouse is not over a Thumb, for example after a click
      // on the track.
      slider.UpdateBindingSource(RangeBase.ValueProperty);
    }

    private static void OnWatchEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (!(d is Slider slider))
      {
        return;
      }

      if (GetWatchEditValue(slider))
      {
        slider.ValueChanged += OnValueChanged;
      }
      else
      {
        slider.ValueChanged -= OnValueChanged;
      }
    }
  }
}
