/*
 * Looks up a WPF data template for any key object.
 */
using System.Windows;

namespace EvsaLix.UI.Templating
{
	public interface IDataTemplateProvider
	{
		DataTemplate GetDataTemplate(object key);
	}
}
