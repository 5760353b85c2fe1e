/*
 * One-way remoting callback for attenuation status changes; the raiser does not wait for
 * listeners.
 */
using Fenreria.TreePattern.Interfaces;
using System.Runtime.Remoting.Messaging;

namespace M2.Interfaces.TableControl
{
	public interface IAttenuationControlChange : IServerChange, IUniqueKey
	{
		[OneWay]
		void StatusChanged(object sender); // object is an IAttenuationControl
	}
}
