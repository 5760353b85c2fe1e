/*
 * Adds the ribbon's visual-tree children to its automation children by walking the visual tree and
 * collecting the nearest descendants that have their own automation peers.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;

namespace EvsaLix.UI.Shell.Ribbon;

internal class SmartRibbonControlAutomationPeer : UIElementAutomationPeer
{
    public SmartRibbonControlAutomationPeer(UIElement owner) : base(owner)
    {
    }

    protected override List<AutomationPeer> GetChildrenCore()
    {
        try
        {
            var list = base.GetChildrenCore();
            // Appends the visual-tree peers after the base children.
            list.AddRange(this.GetChildPeers(this.Owner));
            return list;
        }
        catch
        {
            // Any exception while walking the tree falls back to the base children alone.
            return base.GetChildrenCore();
        }
    }

    private List<AutomationPeer> GetChildPeers(UIElement element)
    {
        List<AutomationPeer> elements = new List<AutomationPeer>();
        for (int childIndex = 0; childIndex < VisualTreeHelper.GetChildrenCount(element); childIndex++)
        {
            // Non-UIElement visuals, and their subtrees, are skipped.
            if (VisualTreeHelper.GetChild(element, childIndex) is UIElement child)
            {
                var peer = UIElementAutomationPeer.CreatePeerForElement(child);
                if (peer != null)
                {
                    elements.Add(peer);
                }
                else
                {
                    // An element with no peer is descended into, so its descendants can still be
                    // exposed; the descent stops at the first element on each branch that has a
                    // peer.
                    elements.AddRange(this.GetChildPeers(child));
                }
            }
        }

        return elements;
    }
}
