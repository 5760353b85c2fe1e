using System.Windows;
using EvsaLix.UI.Views;
using GongSolutions.Wpf.DragDrop;

namespace EvsaLix.UI.Shell
{
    /// <summary>
    /// Last drop handler of the window's content area. It takes the drags that come from outside
    /// the program (no visual source), which no earlier handler took, and refuses them: the shell
    /// itself loads nothing dropped on it. Drags of the program's own windows are left to docking.
    /// </summary>
    public sealed class ContentAreaDropHandlerImpl : IDropHandler
    {
        public bool CanHandleDrop(IDropInfo dropInfo)
        {
            return dropInfo.DragInfo?.VisualSource is null;
        }

        public void DragOver(IDropInfo dropInfo)
        {
            dropInfo.Effects = DragDropEffects.None;
        }

        public void Drop(IDropInfo dropInfo)
        {
        }
    }
}
