/*
 * Lets a view model's parent view model be read and set.
 */
namespace EvsaLix.UI;

public interface IParentableViewModel
{
	IViewModel ParentViewModel { get; set; }
}
