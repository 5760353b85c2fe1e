/*
 * Extends MasterStatisticChangeRouter with two extra notifications, reset-on-new-multi-run and
 * run-count changes, each forwarding its sender to the matching event.
 */
using Fenreria.Interfaces.Events;
using Fenreria.Shared.Routers.ResultEngine;

namespace M2.Shared.Routers
{
	public class M2MasterStatisticChangeRouter : MasterStatisticChangeRouter
	{
		public event Void_Object ResetOnNewMultiRunChange;
		public event Void_Object RunCountChange;

		public void ResetOnMultiRunChanged(object sender) { ResetOnNewMultiRunChange?.Invoke(sender); }

		public void RunCountChanged(object sender) { RunCountChange?.Invoke(sender); }
	}
}
