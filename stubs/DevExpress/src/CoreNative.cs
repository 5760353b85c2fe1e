// Stands in for DevExpress (DevExpress.Xpf.Core.Native, .Core.Serialization and
// DevExpress.Utils.Serializing.Helpers): compile-level replacement, called members only.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutHelper
    {
        /// <summary>
        /// Walks up from child (itself included) through visual parents, or logical ones where
        /// there is no visual parent, and returns the first node the predicate accepts.
        /// </summary>
        public static DependencyObject FindLayoutOrVisualParentObject(DependencyObject child, Predicate<DependencyObject> predicate, bool useLogicalTree, DependencyObject stopSearchNode)
        {
            for (var node = child; node != null && node != stopSearchNode; node = GetParent(node, useLogicalTree))
            {
                if (predicate(node))
                {
                    return node;
                }
            }

            return null;
        }

        public static T FindLayoutOrVisualParentObject<T>(DependencyObject child) where T : class =>
            FindLayoutOrVisualParentObject(child, d => d is T, false, null) as T;

        private static DependencyObject GetParent(DependencyObject node, bool useLogicalTree)
        {
            var visualParent = !useLogicalTree && (node is Visual || node is Visual3D) ? VisualTreeHelper.GetParent(node) : null;
            return visualParent ?? LogicalTreeHelper.GetParent(node);
        }
    }
}

namespace DevExpress.Xpf.Core.Serialization
{
    public delegate void LayoutUpgradeEventHandler(object sender, LayoutUpgradeEventArgs e);

    public class LayoutUpgradeEventArgs : RoutedEventArgs
    {
        public LayoutUpgradeEventArgs() : base(DXSerializer.LayoutUpgradeEvent)
        {
        }
    }

    public class LayoutAllowEventArgs : EventArgs
    {
        public string PreviousVersion { get; set; }

        public bool Allow { get; set; } = true;
    }

    public class StartDeserializingEventArgs : RoutedEventArgs
    {
        public StartDeserializingEventArgs(LayoutAllowEventArgs args)
        {
            Args = args;
        }

        public LayoutAllowEventArgs Args { get; }
    }

    public static class DXSerializer
    {
        public static readonly DependencyProperty LayoutVersionProperty = DependencyProperty.RegisterAttached("LayoutVersion", typeof(string), typeof(DXSerializer), new PropertyMetadata(null));

        public static readonly RoutedEvent LayoutUpgradeEvent = EventManager.RegisterRoutedEvent("LayoutUpgrade", RoutingStrategy.Direct, typeof(LayoutUpgradeEventHandler), typeof(DXSerializer));

        public static void SetLayoutVersion(DependencyObject obj, string value) => obj.SetValue(LayoutVersionProperty, value);

        public static void AddLayoutUpgradeHandler(DependencyObject obj, LayoutUpgradeEventHandler handler) => (obj as UIElement)?.AddHandler(LayoutUpgradeEvent, handler);
    }
}

namespace DevExpress.Utils.Serializing.Helpers
{
    public class XtraPropertyInfo
    {
    }
}
