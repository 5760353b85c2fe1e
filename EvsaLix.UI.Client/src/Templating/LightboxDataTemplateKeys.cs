/*
 * Three template keys for content, caption and footer; ContentTemplate is zero.
 */
namespace EvsaLix.UI.Templating
{
    public enum LightboxDataTemplateKeys
    {
        ContentTemplate,
        CaptionTemplate,
        FooterTemplate
    }
}
