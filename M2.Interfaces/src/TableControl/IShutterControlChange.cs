/*
 * One-way remoting callback for shutter status changes; the raiser does not wait for listeners.
 */
using Fenreria.TreePattern.Interfaces;
using System.Runtime.Remoting.Messaging;

namespace M2.Interfaces.TableControl
{
	public interface IShutterControlChange : IServerChange, IUniqueKey
	{
		[OneWay]
		void StatusChanged(object sender);  // object is an IShutterControl
	}
}
