/*
 * Exposes four UI templates, each loaded by FromUri from a XAML pack resource in the
 * MotionUtility.UI assembly. Each is created once, when the class is first used, and the same
 * instance is returned on every later read.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace EvsaLix.UI.Table.Templates
{
    public static class TableTemplates
    {
        /// <summary>
        /// All four URIs point into the same assembly's Templates folder, so the XAML files must be
        /// built into it as resources.
        /// </summary>
        public static Templating.UITemplate Shutter { get; } = Templating.UITemplate.FromUri(
            new Uri("pack://application:,,,/MotionUtility.UI;component/Templates/Shutter.xaml"));

        public static Templating.UITemplate Rail { get; } = Templating.UITemplate.FromUri(
            new Uri("pack://application:,,,/MotionUtility.UI;component/Templates/Rail.xaml"));

        public static Templating.UITemplate Attenuator { get; } = Templating.UITemplate.FromUri(
            new Uri("pack://application:,,,/MotionUtility.UI;component/Templates/Attenuator.xaml"));

        public static Templating.UITemplate Settings { get; } = Templating.UITemplate.FromUri(
            new Uri("pack://application:,,,/MotionUtility.UI;component/Templates/TableSettings.xaml"));
    }
}
