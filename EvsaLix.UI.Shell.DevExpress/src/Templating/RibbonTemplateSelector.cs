/*
 * Chooses templates for ribbon content, in a mode set by ResourceKey. In page-group mode, an
 * IRibbonPageGroup gets a template keyed by its content type, or else the master page-group
 * template. In every other mode, the item is unwrapped to its IRibbonItem content and looked up by
 * type, then by base types. Lookups that return nothing end in named missing-template fallbacks.
 */
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.Templating;
using System;
using System.Windows;

namespace EvsaLix.UI.Shell.Templating;

public class RibbonTemplateSelector : TemplateKeyDataTemplateSelector
{
    private const string MISSING_PAGE_GROUP_TEMPLATE_KEY = "MissingRibbonPageGroupTemplate";
    private const string MISSING_ITEM_TEMPLATE_KEY = "MissingRibbonItemTemplate";

    public RibbonTemplateKeys ResourceKey { get; set; }

    public bool FindDerivedTemplates { get; set; }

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

        var resourceKey = this.ResourceKey;
        // Page-group mode handles page groups only; every other ResourceKey value goes through the
        // item lookup.
        if (resourceKey == RibbonTemplateKeys.RibbonPageGroupTemplate)
        {
            return this.FindPageGroupTemplate(item, container) ?? this.GetFallbackTemplate(item, MISSING_PAGE_GROUP_TEMPLATE_KEY);
        }

        return this.FindRibbonItemTemplate(item, container) ?? this.GetFallbackTemplate(item, MISSING_ITEM_TEMPLATE_KEY);
    }

    private RibbonTemplateKey BuildKey(Type type)
    {
        return new RibbonTemplateKey(type, ResourceKey);
    }

    private static object FindBestItemForTemplate(object item)
    {
        var content = (item as IRibbonItem)?.Content;
        if (content != null)
        {
            return content;
        }

        return item;
    }

    private DataTemplate FindPageGroupTemplate(object item, DependencyObject container)
    {
        var pageGroup = item as IRibbonPageGroup;
        // Non-page-groups return null here, which leads to the MissingRibbonPageGroupTemplate
        // fallback.
        if (pageGroup == null)
        {
            return null;
        }

        var scopedHelper = this.GetScopedHelper(container, item);
        DataTemplate template = null;
        // A page group without content always gets the master IRibbonPageGroup template.
        if (pageGroup.Content == null)
        {
            return this.GetMasterTemplate(typeof(IRibbonPageGroup));
        }

        template = this.TryFindTemplateWithKey(scopedHelper, this.BuildKey(pageGroup.Content.GetType()));

        // If the template is still not found and we're allowed to look for derived types, check there next.
        if (template == null && this.FindDerivedTemplates)
        {
            template = this.FindTemplateForDerivedTypes(pageGroup.Content, scopedHelper, this.BuildKey);
        }

        // Return the master page group template if no more specific template could be found
        return template ?? this.GetMasterTemplate(typeof(IRibbonPageGroup));
    }

    private DataTemplate FindRibbonItemTemplate(object item, DependencyObject container)
    {
        // The helper is built from the original item before unwrapping, unlike
        // BackstageTemplateSelector, which builds it from the content.
        var scopedHelper = this.GetScopedHelper(container, item);

        item = FindBestItemForTemplate(item);
        var template = this.TryFindTemplateWithKey(scopedHelper, this.BuildKey(item.GetType()));
        // Base-type search runs here whatever FindDerivedTemplates says; only page groups honour
        // that flag.
        return template ?? this.FindTemplateForDerivedTypes(item, scopedHelper, this.BuildKey);
    }

    protected override UITemplate GetMasterUITemplate()
    {
        return DevExpressShellTemplates.Ribbon;
    }
}
