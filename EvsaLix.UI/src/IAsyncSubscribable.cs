/*
 * Adds task-returning Subscribe and Unsubscribe, which hide the void ones from ISubscribable with
 * the same names and parameters.
 */
namespace EvsaLix.UI;

public interface IAsyncSubscribable : ISubscribable
{
	Task Subscribe();

	Task Unsubscribe();
}
