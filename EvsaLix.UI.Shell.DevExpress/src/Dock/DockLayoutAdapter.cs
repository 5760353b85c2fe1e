/*
 * Resolves every item to the fixed target name "Root", whatever the owner or item.
 */
using DevExpress.Xpf.Docking;

namespace EvsaLix.UI.Shell.Dock;

public class DockLayoutAdapter : ILayoutAdapter
{
    public string Resolve(DockLayoutManager owner, object item)
    {
        return "Root";
    }
}
