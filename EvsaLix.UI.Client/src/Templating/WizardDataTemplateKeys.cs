/*
 * A single key, ContentTemplate, which is the enum's zero value.
 */
namespace EvsaLix.UI.Templating
{
    public enum WizardDataTemplateKeys
    {
        ContentTemplate
    }
}
