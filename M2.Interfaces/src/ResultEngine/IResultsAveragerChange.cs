/*
 * One-way client callback for a change in the averaging count, carrying only the sender.
 */
namespace M2.Interfaces.ResultEngine {
	using System.Runtime.Remoting.Messaging;
	using Fenreria.TreePattern.Interfaces;

	public interface IResultsAveragerChange : IServerChange, IUniqueKey {
		[OneWay()]
		void AverageNumChange(object sender);
	}
}
