/*
 * Chooses DataTemplates for backstage items. Supplied templates are used as they are. Known
 * backstage view-model types get master templates from the Backstage UITemplate. Any other item is
 * unwrapped to its content and looked up by a key built from its runtime type and ResourceKey,
 * optionally searching base types, then falling back to DefaultTemplate and finally to a
 * missing-template fallback.
 */
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Ribbon.Backstage;
using EvsaLix.UI.Templating;
using EvsaLix.UI.ViewModels.Backstage;
using System;
using System.Windows;

namespace EvsaLix.UI.Shell.Templating;

public sealed class BackstageTemplateSelector : TemplateKeyDataTemplateSelector
{
    private const string MISSING_BACKSTAGE_TEMPLATE_NAME = "MissingBackstageTemplate";

    public BackstageTemplateKeys ResourceKey { get; set; }

    public DataTemplate DefaultTemplate { get; set; }

    public bool FindDerivedTemplates { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        if (item == null)
        {
            return null;
        }

        // An item that is already a DataTemplate is returned as it is.
        if (item is DataTemplate providedTemplate)
        {
            return providedTemplate;
        }

        // Check for specific types ...
        if (item is BackstageSeparatorItemViewModel)
        {
            return this.GetMasterTemplate(typeof(BackstageSeparatorItemViewModel));
        }

        if (item is BackstageButtonItemViewModel)
        {
            return this.GetMasterTemplate(typeof(BackstageButtonItemViewModel));
        }

        if (item is BackstageGroupedTabItemViewModel)
        {
            return this.GetMasterTemplate(typeof(BackstageGroupedTabItemViewModel));
        }

        if (item is IBackstageTabItem)
        {
            return this.GetMasterTemplate(typeof(IBackstageTabItem));
        }

        // Finally, provides a generic template for other types of content.
        item = FindBestItemForTemplate(item);

        var scopedTemplateHelper = this.GetScopedHelper(container, item);
        // The first lookup uses the exact runtime type of the content combined with ResourceKey.
        var template = this.TryFindTemplateWithKey(scopedTemplateHelper, this.BuildKey(item.GetType()));
        if (template == null && this.FindDerivedTemplates)
        {
            // Base-type keys are tried only when FindDerivedTemplates is set.
            template = this.FindTemplateForDerivedTypes(item, scopedTemplateHelper, this.BuildKey);
        }

        // Falls back first to DefaultTemplate, then to the template named
        // MissingBackstageTemplate.
        return template ?? this.DefaultTemplate ?? this.GetFallbackTemplate(item, MISSING_BACKSTAGE_TEMPLATE_NAME);
    }

    private BackstageTemplateKey BuildKey(Type keyType)
    {
        return new BackstageTemplateKey(keyType, this.ResourceKey);
    }

    /// <summary>
    /// IRibbonItem content wins over IViewGroup content; a null Content falls through to the next
    /// check, and if neither yields content the item itself is used.
    /// </summary>
    private static object FindBestItemForTemplate(object item)
    {
        var content = (item as IRibbonItem)?.Content;
        if (content != null)
        {
            return content;
        }

        content = (item as IViewGroup)?.Content;
        if (content != null)
        {
            return content;
        }

        return item;
    }

    protected override UITemplate GetMasterUITemplate()
    {
        return DevExpressShellTemplates.Backstage;
    }
}
