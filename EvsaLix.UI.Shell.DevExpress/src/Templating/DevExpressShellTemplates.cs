/*
 * Holds the shell's UITemplate resources, each loaded from a pack URI into this assembly's Styles
 * folder.
 */
using EvsaLix.UI.Templating;
using System;

namespace EvsaLix.UI.Shell.Templating
{
    public static class DevExpressShellTemplates
    {
        /// <summary>
        /// Static properties initialized once per AppDomain and shared by every selector that
        /// returns them.
        /// </summary>
        public static UITemplate Ribbon { get; } = UITemplate.FromUri(new Uri($@"pack://application:,,,/EvsaLix.UI.Shell.DevExpress;component/Styles/Ribbon.xaml", UriKind.Absolute));

        public static UITemplate Backstage { get; } = UITemplate.FromUri(new Uri($@"pack://application:,,,/EvsaLix.UI.Shell.DevExpress;component/Styles/Backstage.xaml", UriKind.Absolute));
        public static UITemplate DockWindow { get; } = UITemplate.FromUri(new Uri($@"pack://application:,,,/EvsaLix.UI.Shell.DevExpress;component/Styles/DockWindow.xaml", UriKind.Absolute));
    }
}
