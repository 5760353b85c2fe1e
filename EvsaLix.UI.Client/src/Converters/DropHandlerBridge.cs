using System.Windows;
using EvsaLix.UI.Views;
using GongSolutions.Wpf.DragDrop;

namespace EvsaLix.UI.Converters
{
    /// <summary>
    ///     Bridges over an IDropHandler to be able to handle a drop event.
    /// </summary>
    internal class DropHandlerBridge : IDropTarget
    {
        private readonly IDropHandler _dropHandler;

        public DropHandlerBridge(IDropHandler dropHandler)
        {
            _dropHandler = dropHandler;
        }

        /// <summary>
        /// Rejected drops are flagged NotHandled and never reach the handler's own DragOver, so the
        /// handler only sees drops it declared it can take.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            //Test if the drop is supported by the drophandler
            if (!_dropHandler.CanHandleDrop(dropInfo))
            {
                dropInfo.NotHandled = true;
                return;
            }

			((IDropTarget)_dropHandler).DragOver(dropInfo);
        }

        /// <summary>
        /// The handler is cast to IDropTarget, so it must implement that interface as well as
        /// IDropHandler or the cast throws.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
	        ((IDropTarget)_dropHandler).Drop(dropInfo);
        }
    }
}
