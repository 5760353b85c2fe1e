/*
 * One-way remoting callbacks for verifier status and Ultracal-check enable changes; the raiser
 * does not wait for handlers to finish.
 */
using System.Runtime.Remoting.Messaging;
using Fenreria.TreePattern.Interfaces;
using Fenreria.Interfaces.DataSource;

namespace M2.Interfaces.ResultEngine
{
	public interface IUltracalVerifierChange : IServerChange, IUniqueKey
	{
		[OneWay]
		void StatusChange(object sender);

		[OneWay]
		void UltracalCheckEnable(object sender);
	}
}
