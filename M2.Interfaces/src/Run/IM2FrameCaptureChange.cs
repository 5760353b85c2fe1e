/*
 * One-way remoting callback raised when a frame capture component's status changes.
 */
using Fenreria.TreePattern.Interfaces;
using System.Runtime.Remoting.Messaging;

namespace M2.Interfaces.Run
{
	public interface IM2FrameCaptureChange : IServerChange, IUniqueKey
	{
		[OneWay]
		void StatusChange(object sender);
	}
}
