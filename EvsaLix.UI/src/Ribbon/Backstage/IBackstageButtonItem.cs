/*
 * A backstage item that runs a command and shows an icon, both settable.
 */
using System.Windows.Input;

namespace EvsaLix.UI.Ribbon.Backstage;

public interface IBackstageButtonItem : IBackstageItem
{
	ICommand Command { get; set; }

	IconDescriptor Icon { get; set; }
}
