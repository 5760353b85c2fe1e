// Stand-in for the GongSolutions.Wpf.DragDrop library: only the members the EvsaLix parts call.
// A drop handler set on an element receives that element's DragOver and Drop events.
using System.Windows;
using System.Windows.Documents;

namespace GongSolutions.Wpf.DragDrop
{
    public interface IDropTarget
    {
        void DragOver(IDropInfo dropInfo);

        void Drop(IDropInfo dropInfo);
    }

    public interface IDragInfo
    {
        object VisualSource { get; }
    }

    public interface IDropInfo
    {
        IDragInfo DragInfo { get; }

        DragDropEffects Effects { get; set; }

        bool NotHandled { get; set; }
    }

    /// <summary>What a drop target is told of one drag event.</summary>
    public class DropInfo : IDropInfo
    {
        public IDragInfo DragInfo => null;

        public DragDropEffects Effects { get; set; }

        public bool NotHandled { get; set; }
    }

    public abstract class DropTargetAdorner : Adorner
    {
        protected DropTargetAdorner(UIElement adornedElement, DropInfo dropInfo)
            : base(adornedElement)
        {
        }
    }

    public static class DragDrop
    {
        public static readonly DependencyProperty DropHandlerProperty =
            DependencyProperty.RegisterAttached("DropHandler", typeof(IDropTarget), typeof(DragDrop));

        public static IDropTarget GetDropHandler(UIElement target) => (IDropTarget)target.GetValue(DropHandlerProperty);

        /// <summary>
        /// Makes the element a drop target whose DragOver and Drop events go to the handler; an
        /// event the handler marks NotHandled is left to the element's own handling.
        /// </summary>
        public static void SetDropHandler(UIElement target, IDropTarget value)
        {
            if (GetDropHandler(target) == null)
            {
                target.DragOver += (_, e) => Route(target, e, (h, i) => h.DragOver(i));
                target.Drop += (_, e) => Route(target, e, (h, i) => h.Drop(i));
            }

            target.AllowDrop = true;
            target.SetValue(DropHandlerProperty, value);
        }

        private static void Route(UIElement target, DragEventArgs e, Action<IDropTarget, IDropInfo> action)
        {
            var dropInfo = new DropInfo { Effects = e.Effects };
            action(GetDropHandler(target), dropInfo);
            if (!dropInfo.NotHandled)
            {
                e.Effects = dropInfo.Effects;
                e.Handled = true;
            }
        }
    }
}
