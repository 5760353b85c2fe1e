/*
 * Acts as a drag-and-drop target that passes drag-over and drop calls to a DropTargetCollection.
 * While any blocking element is visible, drag-over is not passed on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvsaLix.UI.Views;
using GongSolutions.Wpf.DragDrop;

namespace EvsaLix.UI.Shell
{
    public class WindowDropHandler : IDropTarget
    {
        private readonly IList<UIElement> _blockingElements;
        private readonly DropTargetCollection _dropTarget;

        public WindowDropHandler(DropTargetCollection dropTarget, params UIElement[] blockingElements)
        {
            _dropTarget = dropTarget ?? throw new ArgumentNullException(nameof(dropTarget));
            // An empty array means dragging is never blocked.
            _blockingElements = blockingElements;
        }

        public void DragOver(IDropInfo dropInfo)
        {
            // Setting None first means a blocked drag shows no drop effect.
            dropInfo.Effects = DragDropEffects.None;

            if (_blockingElements.Any(e => e.Visibility == Visibility.Visible))
            {
                return;
            }

            _dropTarget.DragOver(dropInfo);
        }

        public void Drop(IDropInfo dropInfo)
        {
            // Drop is passed on without the blocking check, which happens only in DragOver.
            _dropTarget.Drop(dropInfo);
        }
    }
}
