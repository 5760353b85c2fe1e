/*
 * Subscribe and unsubscribe, with a flag telling which state holds and a stream of its changes.
 */
namespace EvsaLix.UI;

public interface ISubscribable
{
	IObservable<bool> IsSubscribedChange { get; }

	bool IsSubscribed { get; }

	void Subscribe();

	void Unsubscribe();
}
