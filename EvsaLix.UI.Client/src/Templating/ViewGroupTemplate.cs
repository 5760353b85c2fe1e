/*
 * Two keys, one for group content and one for group caption.
 */
namespace EvsaLix.UI.Templating
{
    public enum ViewGroupTemplate
    {
        GroupContentTemplate,
        GroupCaptionTemplate
    }
}
