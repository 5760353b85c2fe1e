/*
 * A value that can be pushed directly or chosen through a command, with a stream of errors it
 * raises.
 */
using System.Windows.Input;

namespace EvsaLix.UI;

public interface ISubjectProperty<TValue>
{
	TValue Value { get; }

	void PushValue(TValue value);

	ICommand SelectValueCommand { get; }
	IObservable<Exception> Errored { get; }
}
