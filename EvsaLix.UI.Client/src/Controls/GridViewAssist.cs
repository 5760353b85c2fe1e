/*
 * Keeps a GridView's Columns in step with a bound collection of GridViewColumn objects. When
 * ColumnsSource changes, the old source's change handler is detached and its columns are removed.
 * The new source's columns are then appended. If the new source raises collection changes, a
 * handler is attached and saved in a private attached property so it can be detached later. The
 * handler maps each source change onto Columns and offsets source indexes by FixedColumnCount, the
 * number of leading columns that do not come from the source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace EvsaLix.UI.Controls
{
    public static class GridViewAssist
    {
        public static readonly DependencyProperty ColumnsSourceProperty =
            DependencyProperty.RegisterAttached("ColumnsSource", typeof (IEnumerable), typeof (GridViewAssist),
                new PropertyMetadata(null, OnColumnsSourceChanged));

        public static readonly DependencyProperty ColumnVisibleProperty =
            DependencyProperty.RegisterAttached("ColumnVisible", typeof (bool), typeof (GridViewAssist),
                new PropertyMetadata(false));

        /// <summary>
        /// This is the count of columns placed before the source columns. Add, Replace and Reset
        /// treat a negative value as 0.
        /// </summary>
        public static readonly DependencyProperty FixedColumnCountProperty =
            DependencyProperty.RegisterAttached("FixedColumnCount", typeof (int), typeof (GridViewAssist),
                new PropertyMetadata(0));

        /// <summary>
        /// Holds the exact delegate subscribed to the current source. Each run of
        /// OnColumnsSourceChanged creates a new closure, so the delegate must be kept in order to
        /// unsubscribe it.
        /// </summary>
        private static readonly DependencyProperty CollectionChangedHandlerProperty =
            DependencyProperty.RegisterAttached("CollectionChangedHandler", typeof (NotifyCollectionChangedEventHandler),
                typeof (GridViewAssist), new PropertyMetadata(null));

        public static IEnumerable GetColumnsSource(GridView element)
        {
            return (IEnumerable) element.GetValue(ColumnsSourceProperty);
        }

        public static bool GetColumnVisible(DependencyObject element)
        {
            return (bool) element.GetValue(ColumnVisibleProperty);
        }

        public static int GetFixedColumnCount(DependencyObject element)
        {
            return (int) element.GetValue(FixedColumnCountProperty);
        }

        public static void SetColumnsSource(GridView element, IEnumerable value)
        {
            element.SetValue(ColumnsSourceProperty, value);
        }

        public static void SetColumnVisible(DependencyObject element, bool value)
        {
            element.SetValue(ColumnVisibleProperty, value);
        }

        public static void SetFixedColumnCount(DependencyObject element, int value)
        {
            element.SetValue(FixedColumnCountProperty, value);
        }

        private static void OnColumnsSourceChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var gridView = dependencyObject as GridView;
            if (gridView == null)
            {
                return;
            }

            // The handler captures gridView, so it always updates the GridView that owned the
            // source when the handler was subscribed.
            void CollectionChangedHandler(object sender, NotifyCollectionChangedEventArgs args)
            {
                var fixedColumnCount = GetFixedColumnCount(gridView);

                switch (args.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        // Example: with FixedColumnCount 2, two columns added at source index 1
                        // are inserted at Columns positions 3 and 4.
                        var index = args.NewStartingIndex + Math.Max(fixedColumnCount, 0);
                        foreach (var item in args.NewItems)
                        {
                            gridView.Columns.Insert(index++, (GridViewColumn) item);
                        }

                        break;
                    case NotifyCollectionChangedAction.Remove:
                        // Columns are removed by reference, so the reported source index does not
                        // matter here.
                        foreach (var item in args.OldItems)
                        {
                            gridView.Columns.Remove((GridViewColumn) item);
                        }

                        break;
                    case NotifyCollectionChangedAction.Move:
                        // Replays the whole source order starting after the fixed columns; unlike
                        // Add, it uses no Math.Max guard.
                        var startIndex = fixedColumnCount;
                        if (!(sender is IEnumerable columnsSource))
                        {
                            break;
                        }

                        // Columns are walked in source order, and each is moved to its target
                        // slot. A column missing from Columns is appended instead, and the target
                        // slot still advances.
                        foreach (var columnsSourceItem in columnsSource.OfType<GridViewColumn>())
                        {
                            var oldIndex = gridView.Columns.IndexOf(columnsSourceItem);
                            var newIndex = startIndex++;
                            if (oldIndex == -1)
                            {
                                gridView.Columns.Add(columnsSourceItem);
                            }
                            else if (oldIndex != newIndex)
                            {
                                gridView.Columns.Move(oldIndex, newIndex);
                            }
                        }

                        break;
                    case NotifyCollectionChangedAction.Replace:
                        // Old columns are removed before the new ones are inserted at the same
                        // offset position.
                        foreach (var item in args.OldItems)
                        {
                            gridView.Columns.Remove((GridViewColumn) item);
                        }

                        var replaceIndex = args.NewStartingIndex + Math.Max(fixedColumnCount, 0);
                        foreach (var item in args.NewItems)
                        {
                            gridView.Columns.Insert(replaceIndex++, (GridViewColumn) item);
                        }

                        break;
                    case NotifyCollectionChangedAction.Reset:
                        // The old items are not reported, so every column after the fixed ones is
                        // dropped and the source is added again.
                        while (gridView.Columns.Count > Math.Max(fixedColumnCount, 0))
                        {
                            gridView.Columns.RemoveAt(gridView.Columns.Count - 1);
                        }

                        // The sender is the source collection itself, so its current contents are
                        // added again in order.
                        if (sender is IEnumerable resetSource)
                        {
                            foreach (var resetColumn in resetSource.OfType<GridViewColumn>())
                            {
                                gridView.Columns.Add(resetColumn);
                            }
                        }

                        break;
                }
            }

            // The old handler is detached first, so the old source can no longer change this
            // GridView.
            if (dependencyPropertyChangedEventArgs.OldValue is INotifyCollectionChanged oldURItems &&
                gridView.GetValue(CollectionChangedHandlerProperty) is NotifyCollectionChangedEventHandler oldHandler)
            {
                oldURItems.CollectionChanged -= oldHandler;
            }

            if (dependencyPropertyChangedEventArgs.OldValue is
                IEnumerable oldIEnumerable)
            {
                foreach (var column in oldIEnumerable.OfType<GridViewColumn>())
                {
                    gridView.Columns.Remove(column);
                }
            }

            // The handler is saved before subscribing, so a later source change can find it and
            // detach it.
            if (dependencyPropertyChangedEventArgs.NewValue is
                INotifyCollectionChanged newURItems)
            {
                NotifyCollectionChangedEventHandler handler = CollectionChangedHandler;
                gridView.SetValue(CollectionChangedHandlerProperty, handler);
                newURItems.CollectionChanged += handler;
            }

            // New columns are appended after whatever columns are already in Columns. The
            // FixedColumnCount offset therefore lines up only when exactly that many columns
            // precede them.
            if (dependencyPropertyChangedEventArgs.NewValue is
                IEnumerable newIEnumerable)
            {
                foreach (var column in newIEnumerable.OfType<GridViewColumn>())
                {
                    gridView.Columns.Add(column);
                }
            }
        }
    }
}
