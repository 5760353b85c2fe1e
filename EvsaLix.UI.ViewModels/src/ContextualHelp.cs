/*
 * Defines attached properties that link WPF elements to tooltip and help-context data, and
 * resolves the help context for an element. FindHelpContext walks from the element towards the
 * root. At each level it asks the registered filters and then the element's own HelpContext value,
 * so a filter or value on a nearer element wins over anything set on an ancestor. The filter list
 * is static and shared by every lookup.
 */
using EvsaLix.UI.Views;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace EvsaLix.UI
{
    public static class ContextualHelp
    {
        public static readonly DependencyProperty ToolTipProperty = DependencyProperty.RegisterAttached("ToolTip", typeof(ContextualToolTip), typeof(ContextualHelp));

        public static readonly DependencyProperty ToolTipNameProperty =
            DependencyProperty.RegisterAttached("ToolTipName", typeof(object), typeof(ContextualHelp), new PropertyMetadata(null));

        public static readonly DependencyProperty HelpContextProperty = DependencyProperty.RegisterAttached("HelpContext", typeof(HelpContext), typeof(ContextualHelp));

        /// <summary>
        /// Filters are kept in the order they were added and are never removed; adding the same
        /// filter twice makes it run twice per level.
        /// </summary>
        private static readonly List<Func<DependencyObject, HelpContext>> Filters = new List<Func<DependencyObject, HelpContext>>();

        public static readonly DependencyProperty ToolTipScenarioProperty = DependencyProperty.RegisterAttached(
            "ToolTipScenario",
            typeof(string),
            typeof(ContextualHelp),
             new PropertyMetadata(null)
        );

        public static void AddHelpContextFilter(Func<DependencyObject, HelpContext> filter)
        {
            Filters.Add(filter);
        }

        public static HelpContext FindHelpContext(DependencyObject d)
        {
            HelpContext returnValue = null;

            DependencyObject target = d;

            while (target != null && returnValue == null)
            {
                // The first filter returning non-null wins, and at the same level a filter takes
                // precedence over the attached HelpContext.
                foreach (var filter in Filters)
                {
                    returnValue = filter(target);
                    if(returnValue != null)
                    {
                        break;
                    }
                }

                if (returnValue == null)
                {
                    returnValue = GetHelpContext(target);
                }

                if (returnValue == null)
                {
                    // Visuals climb the visual tree and other objects climb the logical tree. For
                    // example, a TextBlock with no context inside a Grid that has one resolves to
                    // the Grid's value. Reaching a root with no parent yields null.
                    target = (target is Visual || target is Visual3D)
                        ? VisualTreeHelper.GetParent(target)
                        : LogicalTreeHelper.GetParent(target);
                }
            }

            return returnValue;
        }

        public static HelpContext GetHelpContext(DependencyObject d)
        {
            return d.GetValue(HelpContextProperty) as HelpContext;
        }

        public static ContextualToolTip GetToolTip(DependencyObject d)
        {
            return (ContextualToolTip)d.GetValue(ToolTipProperty);
        }

        public static object GetToolTipName(DependencyObject element)
        {
            return element.GetValue(ToolTipNameProperty);
        }

        public static string GetToolTipScenario(DependencyObject element)
        {
            return (string)element.GetValue(ToolTipScenarioProperty);
        }

        public static void SetHelpContext(DependencyObject d, HelpContext value)
        {
            d.SetValue(HelpContextProperty, value);
        }

        public static void SetToolTip(DependencyObject d, ContextualToolTip value)
        {
            d.SetValue(ToolTipProperty, value);
        }

        public static void SetToolTipName(DependencyObject element, object value)
        {
            element.SetValue(ToolTipNameProperty, value);
        }

        public static void SetToolTipScenario(DependencyObject element, string value)
        {
            element.SetValue(ToolTipScenarioProperty, value);
        }
    }
}
