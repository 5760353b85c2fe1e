/*
 * Adds two notifications to MasterStatisticChangeRouter: ResetOnMultiRunChanged raises
 * ResetOnNewMultiRunChange and RunCountChanged raises RunCountChange, each passing the sender
 * along.
 */
using M2.Interfaces;
using Fenreria.Interfaces.Events;
using Fenreria.Shared.Routers.ResultEngine;
using Fenreria.TreePattern;
using Fenreria.TreePattern.Interfaces;

namespace M2.Shared.Routers
{
    public class M2MasterStatisticChangeRouter : MasterStatisticChangeRouter
    {
        public event Void_Object ResetOnNewMultiRunChange;
        public event Void_Object RunCountChange;

        public void ResetOnMultiRunChanged(object sender) => ResetOnNewMultiRunChange?.Invoke(sender);
        public void RunCountChanged(object sender) => RunCountChange?.Invoke(sender);
    }
}
