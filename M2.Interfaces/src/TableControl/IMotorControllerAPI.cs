/*
 * The enumerate, connect and disconnect subset of the motor controller, without the sub-control
 * properties.
 */
using System.Collections.Generic;
using Fenreria.TreePattern.Interfaces;

namespace M2.Interfaces.TableControl
{
	public interface IMotorControllerAPI : ISupportServerChange
	{
		IList<ITInfo> Enumerate();

		bool Connect(ITInfo tInfo);

		bool Disconnect();
	}
}
