/*
 * Shows one of up to five control templates on the inner VectorHost element and chooses it from
 * the control's actual width. Resizing runs the selection through the SizeChanged handler, which
 * swaps templates only when the chosen slot changes. Setting any template property, or Style,
 * forces the swap even when the slot is the same. GetVectorControlTemplateForSize maps the width
 * to a slot, falling back to whichever templates are set, and CheckVectorControlTemplate applies
 * that slot and records it in _currentVectorControlTemplate. When no template is set, the host
 * gets one shared, sealed empty template.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvsaLix.UI.Icons;

public partial class MultiTemplateControl
{
    /// <summary>
    /// Any change to one of the five templates re-applies the selection, so a template set or
    /// replaced after load is shown if it is the best fit.
    /// </summary>
    public static readonly DependencyProperty Size18ControlTemplateProperty =
        DependencyProperty.Register(nameof(Size18ControlTemplate), typeof(ControlTemplate),
            typeof(MultiTemplateControl), new PropertyMetadata((d, args) =>
            {
                ((MultiTemplateControl)d).CheckVectorControlTemplate(true);
            }));

    /// <summary>
    /// The metadata holds only a callback, so this and the other template properties default to
    /// null, and the selection treats a null template as a slot that is not available.
    /// </summary>
    public static readonly DependencyProperty Size24ControlTemplateProperty =
        DependencyProperty.Register(nameof(Size24ControlTemplate), typeof(ControlTemplate),
            typeof(MultiTemplateControl), new PropertyMetadata((d, args) =>
            {
                ((MultiTemplateControl)d).CheckVectorControlTemplate(true);
            }));

    public static readonly DependencyProperty Size36ControlTemplateProperty =
        DependencyProperty.Register(nameof(Size36ControlTemplate), typeof(ControlTemplate),
            typeof(MultiTemplateControl), new PropertyMetadata((d, args) =>
            {
                ((MultiTemplateControl)d).CheckVectorControlTemplate(true);
            }));

    public static readonly DependencyProperty Size48ControlTemplateProperty =
        DependencyProperty.Register(nameof(Size48ControlTemplate), typeof(ControlTemplate),
            typeof(MultiTemplateControl), new PropertyMetadata((d, args) =>
            {
                ((MultiTemplateControl)d).CheckVectorControlTemplate(true);
            }));

    public static readonly DependencyProperty Size256ControlTemplateProperty =
        DependencyProperty.Register(nameof(Size256ControlTemplate), typeof(ControlTemplate),
            typeof(MultiTemplateControl), new PropertyMetadata((d, args) =>
            {
                ((MultiTemplateControl)d).CheckVectorControlTemplate(true);
            }));

    /// <summary>
    /// These are the slots the selection returns. The switch in CheckVectorControlTemplate maps
    /// each slot to its template property, so adding a slot takes a case there as well as a branch
    /// in every width band.
    /// </summary>
    private enum VectorControlTemplate
    {
        Size18,
        Size24,
        Size36,
        Size48,
        Size256
    }

    /// <summary>
    /// The field is static, so every instance shares this single empty template. It is sealed in
    /// the static constructor before any instance can use it.
    /// </summary>
    private static readonly ControlTemplate EmptyTemplate = new();

    /// <summary>
    /// This is null both before the first selection and after a selection that found no template.
    /// So a first SizeChanged with all five templates unset matches null and returns early, and
    /// VectorHost keeps whatever template it already had.
    /// </summary>
    private VectorControlTemplate? _currentVectorControlTemplate;

    static MultiTemplateControl()
    {
        // Replacing Style runs the selection again with reset, so the template is reapplied even
        // when the slot is unchanged.
        StyleProperty.OverrideMetadata(typeof(MultiTemplateControl),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(
                (d, args) =>
                {
                    (d as MultiTemplateControl)?.CheckVectorControlTemplate(true);
                })));
        EmptyTemplate.Seal();
    }

    public MultiTemplateControl()
    {
        // This must run before any selection, because it creates VectorHost, which
        // CheckVectorControlTemplate writes to.
        InitializeComponent();
        // Resizes use the non-reset path. A width change within the same result, such as 20 to 22
        // with Size24 set, leaves the template untouched.
        SizeChanged += (sender, args) =>
        {
            CheckVectorControlTemplate();
        };
    }

    public ControlTemplate Size18ControlTemplate
    {
        get => (ControlTemplate)GetValue(Size18ControlTemplateProperty);
        set => SetValue(Size18ControlTemplateProperty, value);
    }

    public ControlTemplate Size24ControlTemplate
    {
        get => (ControlTemplate)GetValue(Size24ControlTemplateProperty);
        set => SetValue(Size24ControlTemplateProperty, value);
    }

    public ControlTemplate Size36ControlTemplate
    {
        get => (ControlTemplate)GetValue(Size36ControlTemplateProperty);
        set => SetValue(Size36ControlTemplateProperty, value);
    }

    public ControlTemplate Size48ControlTemplate
    {
        get => (ControlTemplate)GetValue(Size48ControlTemplateProperty);
        set => SetValue(Size48ControlTemplateProperty, value);
    }

    public ControlTemplate Size256ControlTemplate
    {
        get => (ControlTemplate)GetValue(Size256ControlTemplateProperty);
        set => SetValue(Size256ControlTemplateProperty, value);
    }

    private void CheckVectorControlTemplate(bool reset = false)
    {
        // Only the width decides, because GetVectorControlTemplateForSize never reads the height
        // passed here. Before the first layout ActualWidth is 0, so a reset call at that time
        // picks from the up-to-18 band, and the later SizeChanged corrects it.
        VectorControlTemplate? ct = GetVectorControlTemplateForSize(new Size(ActualWidth, ActualHeight));

        if (!reset)
        {
            // This check is skipped on reset, so a replaced template is applied even though the
            // slot, and so this comparison, has not changed.
            if (ct == _currentVectorControlTemplate) return;
        }

        // Reached only when all five templates are unset.
        if (ct == null)
        {
            VectorHost.Template = EmptyTemplate;
            _currentVectorControlTemplate = ct;
            return;
        }

        switch (ct)
        {
            case VectorControlTemplate.Size18:
                VectorHost.Template = Size18ControlTemplate;
                break;
            case VectorControlTemplate.Size24:
                VectorHost.Template = Size24ControlTemplate;
                break;
            case VectorControlTemplate.Size36:
                VectorHost.Template = Size36ControlTemplate;
                break;
            case VectorControlTemplate.Size48:
                VectorHost.Template = Size48ControlTemplate;
                break;
            case VectorControlTemplate.Size256:
                VectorHost.Template = Size256ControlTemplate;
                break;
        }

        // The slot is recorded after the assignment, so the next non-reset call compares against
        // what is actually shown.
        _currentVectorControlTemplate = ct;
    }

    /// <summary>
    /// Picks a slot from five width bands: up to 18, up to 24, up to 36, up to 48, and above 48.
    /// Within a band the matching template comes first, then the smaller ones from the largest
    /// down, then the larger ones from the smallest up. The up-to-18 band only goes upward. For
    /// example, width 30 with Size24 and Size48 set gives Size24, and width 40 with only Size18 and
    /// Size256 set gives Size18.
    /// </summary>
    private VectorControlTemplate? GetVectorControlTemplateForSize(Size size)
    {
        if (size.Width <= 18)
        {
            if (Size18ControlTemplate != null) return VectorControlTemplate.Size18;
            if (Size24ControlTemplate != null) return VectorControlTemplate.Size24;
            if (Size36ControlTemplate != null) return VectorControlTemplate.Size36;
            if (Size48ControlTemplate != null) return VectorControlTemplate.Size48;
            if (Size256ControlTemplate != null) return VectorControlTemplate.Size256;
        }

        // A band whose checks all fail falls through to the next one. That happens only when every
        // template is null, so the later bands fail too and the method ends at null.
        if (size.Width <= 24)
        {
            if (Size24ControlTemplate != null) return VectorControlTemplate.Size24;
            if (Size18ControlTemplate != null) return VectorControlTemplate.Size18;
            if (Size36ControlTemplate != null) return VectorControlTemplate.Size36;
            if (Size48ControlTemplate != null) return VectorControlTemplate.Size48;
            if (Size256ControlTemplate != null) return VectorControlTemplate.Size256;
        }

        if (size.Width <= 36)
        {
            if (Size36ControlTemplate != null) return VectorControlTemplate.Size36;
            if (Size24ControlTemplate != null) return VectorControlTemplate.Size24;
            if (Size18ControlTemplate != null) return VectorControlTemplate.Size18;
            if (Size48ControlTemplate != null) return VectorControlTemplate.Size48;
            if (Size256ControlTemplate != null) return VectorControlTemplate.Size256;
        }

        if (size.Width <= 48)
        {
            if (Size48ControlTemplate != null) return VectorControlTemplate.Size48;
            if (Size36ControlTemplate != null) return VectorControlTemplate.Size36;
            if (Size24ControlTemplate != null) return VectorControlTemplate.Size24;
            if (Size18ControlTemplate != null) return VectorControlTemplate.Size18;
            if (Size256ControlTemplate != null) return VectorControlTemplate.Size256;
        }

        // Above 48 units, Size256 is preferred only from width 128 upward. Below that, the largest
        // smaller template is used, so a width of 100 with Size48 and Size256 set shows Size48;
        // Size256 is the last resort.
        if (size.Width >= 128 && Size256ControlTemplate != null) return VectorControlTemplate.Size256;
        if (Size48ControlTemplate != null) return VectorControlTemplate.Size48;
        if (Size36ControlTemplate != null) return VectorControlTemplate.Size36;
        if (Size24ControlTemplate != null) return VectorControlTemplate.Size24;
        if (Size18ControlTemplate != null) return VectorControlTemplate.Size18;
        if (Size256ControlTemplate != null) return VectorControlTemplate.Size256;

        // Returns null only when none of the five templates is set.
        return null;
    }
}
