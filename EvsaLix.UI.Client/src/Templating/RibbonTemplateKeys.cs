/*
 * Four template keys: page header, page group, status item and quick access item.
 */
namespace EvsaLix.UI.Templating
{
    public enum RibbonTemplateKeys
    {
        RibbonPageHeaderItemTemplate,
        RibbonPageGroupTemplate,
        RibbonStatusItemTemplate,
        RibbonQuickAccessItemTemplate
    }
}
