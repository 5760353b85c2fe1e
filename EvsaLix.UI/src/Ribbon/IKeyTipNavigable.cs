/*
 * A settable key tip string for keyboard navigation of ribbon elements.
 */
namespace EvsaLix.UI.Ribbon
{
	public interface IKeyTipNavigable
	{
		string KeyTip { get; set; }
	}
}
