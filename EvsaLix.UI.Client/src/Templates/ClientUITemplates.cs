/*
 * Holds one UITemplate per XAML template compiled into the client assembly, each built by
 * UITemplate.FromUri from an absolute pack URI. The properties are get-only and set by
 * initializers, so each template object is created once, when the class is initialized, and shared
 * by all readers. An exception from any one FromUri call would make the whole type fail to
 * initialize, so a single bad URI would make every template here unreachable.
 */
namespace EvsaLix.UI.Templates {
    using System;

    using EvsaLix.UI.Templating;

    public static class ClientUITemplates {
        /// <summary>
        /// Each path names the EvsaLix.UI.Client assembly and the file's place in it. A template
        /// that is renamed or moved there must have its URI changed here as well.
        /// </summary>
        public static UITemplate Diagnostics {
            get;
        } = UITemplate.FromUri(new Uri("pack://application:,,,/EvsaLix.UI.Client;component/Templates/Diagnostics.xaml",
                          UriKind.Absolute));

        /// <summary>
        /// Follows the same pack URI pattern as Diagnostics: assembly name, then component, then
        /// the path under Templates.
        /// </summary>
        public static UITemplate DisplayExport {
            get;
        } = UITemplate.FromUri(new Uri("pack://application:,,,/EvsaLix.UI.Client;component/Templates/DisplayExport.xaml",
                          UriKind.Absolute));

        public static UITemplate DisplayToggle {
            get;
        } = UITemplate.FromUri(new Uri("pack://application:,,,/EvsaLix.UI.Client;component/Templates/DisplayToggle.xaml",
                          UriKind.Absolute));

        public static UITemplate ErrorDisplay {
            get;
        } = UITemplate.FromUri(new Uri("pack://application:,,,/EvsaLix.UI.Client;component/Templates/ErrorDisplay.xaml",
                          UriKind.Absolute));

        public static UITemplate FactoryAccess {
            get;
        } = UITemplate.FromUri(new Uri("pack://application:,,,/EvsaLix.UI.Client;component/Templates/FactoryAccess.xaml",
                         UriKind.Absolute));

        public static UITemplate Lightbox {
            get;
        } = UITemplate.FromUri(new Uri("pack://application:,,,/EvsaLix.UI.Client;component/Templates/Lightbox.xaml",
                          UriKind.Absolute));

        public static UITemplate Options {
            get;
        } = UITemplate.FromUri(new Uri("pack://application:,,,/EvsaLix.UI.Client;component/Templates/Options.xaml",
                          UriKind.Absolute));

        public static UITemplate RibbonGroupVisibility {
            get;
        } = UITemplate.FromUri(new Uri("pack://application:,,,/EvsaLix.UI.Client;component/Templates/RibbonGroupVisibility.xaml",
                          UriKind.Absolute));

        public static UITemplate Stepper {
            get;
        } = UITemplate.FromUri(new Uri("pack://application:,,,/EvsaLix.UI.Client;component/Templates/Stepper.xaml",
                          UriKind.Absolute));

        public static UITemplate Tab {
            get;
        } = UITemplate.FromUri(new Uri("pack://application:,,,/EvsaLix.UI.Client;component/Templates/Tab.xaml",
                         UriKind.Absolute));

        /// <summary>
        /// Like the others, this is created during type initialization, not on first read of this
        /// property.
        /// </summary>
        public static UITemplate Wizard {
            get;
        } = UITemplate.FromUri(new Uri("pack://application:,,,/EvsaLix.UI.Client;component/Templates/Wizard.xaml",
                          UriKind.Absolute));

        public static UITemplate Workspace {
            get;
        } = UITemplate.FromUri(new Uri("pack://application:,,,/EvsaLix.UI.Client;component/Templates/Workspace.xaml",
                         UriKind.Absolute));
    }
}
