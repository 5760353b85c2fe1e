/*
 * Concrete drop adorner whose overlay shows the SPResource.DropToLoad text; layout and lazy
 * overlay building come from DropOverlayAdorner.
 */
using EvsaLix.UI.Controls;
using GongSolutions.Wpf.DragDrop;
using System.Windows;
using System.Windows.Controls;

namespace EvsaLix.UI
{
    public class FileDropOverlayAdorner : DropOverlayAdorner
    {
        public FileDropOverlayAdorner(UIElement adornedElement, DropInfo dropInfo) : base(adornedElement, dropInfo)
        {
        }

        protected override string GetOverlayText()
        {
            return SPResource.DropToLoad;
        }
    }
}
