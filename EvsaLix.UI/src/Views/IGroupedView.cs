/*
 * Holds a read-only list of view groups, with GetOrAddGroup and RemoveGroup working on IViewGroup
 * items.
 */
using System.Collections.Generic;
using EvsaLix.UI.Ribbon.Backstage;

namespace EvsaLix.UI.Views
{
    public interface IGroupedView
    {
        IReadOnlyList<IViewGroup> Groups { get; }
        IViewGroup GetOrAddGroup(IViewGroup item);
        void RemoveGroup(IViewGroup item);
    }
}
