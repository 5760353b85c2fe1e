/*
 * One-way remoting callback, ZLChanged, sent by beam stream settings; the raiser does not wait.
 */
using Fenreria.TreePattern.Interfaces;
using System.Runtime.Remoting.Messaging;

namespace M2.Interfaces.TableControl
{
	public interface IBeamStreamSettingsChange : IServerChange, IUniqueKey
	{
		[OneWay]
		void ZLChanged(object sender);
	}
}
