/*
 * Chooses a template for ribbon categories from their name, using DefaultCategoryTemplate for the
 * "Default" category and CategoryTemplate for all others.
 */
using EvsaLix.UI.Templating;
using EvsaLix.UI.ViewModels.Ribbon;
using System.Windows;

namespace EvsaLix.UI.Shell.Templating;

public sealed class RibbonCategoryTemplateSelector : TemplateKeyDataTemplateSelector
{
    public DataTemplate DefaultCategoryTemplate { get; set; }

    public DataTemplate CategoryTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        if (item == null)
        {
            return null;
        }

        if (item is DataTemplate providedTemplate)
        {
            return providedTemplate;
        }

        if (item is RibbonCategoryViewModel category)
        {
            // Case-insensitive, so "DEFAULT" or "default" also selects DefaultCategoryTemplate.
            if (category.Name.CaseInsensitiveEquals("Default"))
            {
                return this.DefaultCategoryTemplate;
            }

            return this.CategoryTemplate;
        }

        // Items that are not categories get no template, and no fallback is attempted.
        return null;
    }

    protected override UITemplate GetMasterUITemplate()
    {
        return DevExpressShellTemplates.Ribbon;
    }
}
