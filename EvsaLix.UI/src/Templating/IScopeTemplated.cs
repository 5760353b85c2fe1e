/*
 * Lets an element carry a settable data template provider for its UI.
 */
namespace EvsaLix.UI.Templating;

public interface IScopeTemplated
{
	IDataTemplateProvider UITemplate { get; set; }
}
