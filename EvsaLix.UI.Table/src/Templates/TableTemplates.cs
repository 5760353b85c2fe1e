using EvsaLix.UI.Templating;
using System;

namespace EvsaLix.UI.Table.Templates
{
    /// <summary>
    /// Pack URIs pointing at XAML templates in the EvsaLix.UI.Table assembly. Renaming or moving a
    /// XAML file means updating its path here, because the URI is resolved only when it is loaded.
    /// </summary>
    public static class TableTemplates
    {
        public static UITemplate Shutter { get; } =
            UITemplate.FromUri(new Uri(
                "pack://application:,,,/EvsaLix.UI.Table;component/Templates/Shutter.xaml",
                UriKind.Absolute));

        public static UITemplate Rail { get; } =
            UITemplate.FromUri(new Uri(
                "pack://application:,,,/EvsaLix.UI.Table;component/Templates/Rail.xaml",
                UriKind.Absolute));

        public static UITemplate Attenuator { get; } =
            UITemplate.FromUri(new Uri(
                "pack://application:,,,/EvsaLix.UI.Table;component/Templates/Attenuator.xaml",
                UriKind.Absolute));

        public static UITemplate Settings { get; } =
            UITemplate.FromUri(new Uri(
                "pack://application:,,,/EvsaLix.UI.Table;component/Templates/TableSettings.xaml",
                UriKind.Absolute));
    }
}
