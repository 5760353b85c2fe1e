/*
 * Holds four UI templates, each loaded from a XAML resource in the MotionUtility.UI assembly
 * through an absolute pack URI. All four load together when any member of the class is first
 * touched, so a failure in any load surfaces on that first access.
 */
using System;

using EvsaLix.UI.Templating;

namespace EvsaLix.UI.Table.Templates
{
    public static class TableTemplates
    {
        public static UITemplate Shutter { get; } = UITemplate.FromUri(new Uri("pack://application:,,,/MotionUtility.UI;component/Templates/Shutter.xaml", UriKind.Absolute));
        public static UITemplate Rail { get; } = UITemplate.FromUri(new Uri("pack://application:,,,/MotionUtility.UI;component/Templates/Rail.xaml", UriKind.Absolute));
        public static UITemplate Attenuator { get; } = UITemplate.FromUri(new Uri("pack://application:,,,/MotionUtility.UI;component/Templates/Attenuator.xaml", UriKind.Absolute));
        /// <summary>
        /// The Settings template loads TableSettings.xaml, not a file named after the property.
        /// </summary>
        public static UITemplate Settings { get; } = UITemplate.FromUri(new Uri("pack://application:,,,/MotionUtility.UI;component/Templates/TableSettings.xaml", UriKind.Absolute));
    }
}
