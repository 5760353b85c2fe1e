/*
 * Extends GongSolutions' IDropTarget with a CanHandleDrop check taking IDropInfo.
 */
using GongSolutions.Wpf.DragDrop;

namespace EvsaLix.UI.Views
{
    public interface IDropHandler : IDropTarget
    {
        bool CanHandleDrop(IDropInfo dropInfo);
    }
}
