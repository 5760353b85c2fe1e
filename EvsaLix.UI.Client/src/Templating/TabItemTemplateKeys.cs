/*
 * A single content template key, which is also the zero default.
 */
namespace EvsaLix.UI.Templating
{
    public enum TabItemTemplateKeys
    {
        ContentTemplate,
    }
}
