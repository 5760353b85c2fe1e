/*
 * A single key, which is also the enum's zero default.
 */
namespace EvsaLix.UI.Templating
{
    public enum BackstageTemplateKeys
    {
        BackstageItemTemplate
    }
}
