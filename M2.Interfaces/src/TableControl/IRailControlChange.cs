using Fenreria.TreePattern.Interfaces;
using System.Runtime.Remoting.Messaging;

namespace M2.Interfaces.TableControl
{
	public interface IRailControlChange : IServerChange, IUniqueKey
	{
		[OneWay]
		void RailErrored(object sender);  // object is an IRailControl

		[OneWay]
		void RailIsReady(object sender);  // object is an IRailControl

		[OneWay]
		void RequestPosition(object sender);  // object may be null

		[OneWay]
		void SetPosition(object sender);  // object is an IRailControl

		[OneWay]
		void MinMaxChanged(object sender); // object is an IRailControl or null
	}
}
