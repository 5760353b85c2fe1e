/*
 * Two template keys, content and footer; ContentTemplate is the zero value.
 */
namespace EvsaLix.UI.Templating
{
    public enum StepperDataTemplateKeys
    {
        ContentTemplate,
        FooterTemplate
    }
}
