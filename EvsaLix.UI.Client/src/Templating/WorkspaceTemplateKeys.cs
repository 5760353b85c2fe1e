/*
 * Two template keys: content, which is the zero value, and caption.
 */
namespace EvsaLix.UI.Templating
{
    public enum WorkspaceTemplateKeys
    {
        ContentTemplate,
        CaptionTemplate
    }
}
