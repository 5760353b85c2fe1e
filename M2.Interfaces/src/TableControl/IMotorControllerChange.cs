using Fenreria.TreePattern.Interfaces;
using System.Runtime.Remoting.Messaging;

namespace M2.Interfaces.TableControl
{
	/// <summary>
	/// Changing and Changed bracket a switch of controller. Every sender may be null.
	/// </summary>
	public interface IMotorControllerChange : IServerChange, IUniqueKey
	{
		[OneWay]
		void MotorControllerChanging(object sender); // object may be null

		[OneWay]
		void MotorControllerChanged(object sender); // object may be null

		[OneWay]
		void MotorControllerDisconnected(object sender); // object may be null
	}
}
