/*
 * One-way client callbacks raised when real-time availability or enabled state changes; each call
 * carries only the sender.
 */
namespace M2.Interfaces.ResultEngine {
	using System.Runtime.Remoting.Messaging;
	using Fenreria.TreePattern.Interfaces;

	public interface IRealTimeM2Change : IServerChange, IUniqueKey {
		[OneWay()]
		void AvailableChange(object sender);
		
		[OneWay()]
		void IsEnabledChange(object sender);
	}
}
