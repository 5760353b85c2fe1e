/*
 * Implements the trunk interface with no behaviour: adds and refreshes are ignored, every lookup
 * returns null, and adding or removing a callback always reports success.
 */
using Fenreria.TreePattern.Interfaces;

namespace MotionUtility.UI.Composition
{
	public class MotionUtilityCoreLogicTrunk : ICoreLogicTrunk
	{
		public void AddInterfaceX(string interfaceX, object o)
		{
		}

		public void EventRefresh(IServerChange callback)
		{
		}

		public object GetInterfaceX(string interfaceX)
		{
			return null;
		}

		public bool AddCallback(IServerChange callback)
		{
			return true;
		}

		public bool RemoveCallback(IServerChange callback)
		{
			return true;
		}
	}
}
