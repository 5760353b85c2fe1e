/*
 * Lets XAML attach a data template source to an element through the attached Location property,
 * written as a URI string. UITemplateTypeConverter turns that string into a UITemplate, or into an
 * empty one for an empty string. The resource dictionary behind a template is loaded on the first
 * GetDataTemplate call and reused after that, and an empty template returns null for every key.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.Templating
{
    public class UITemplate : IDataTemplateProvider
    {
        public static readonly DependencyProperty LocationProperty = DependencyProperty.RegisterAttached(
            "Location",
            typeof(UITemplate),
            typeof(UITemplate),
            new PropertyMetadata(null));

        private readonly Lazy<XamlHelper> _xamlHelper;

        private UITemplate(Uri uri)
        {
            // Lazy defers loading the dictionary until the first lookup. Lazy caches a load
            // failure, so it is thrown from that lookup and from every later one.
            _xamlHelper = new Lazy<XamlHelper>(() => uri != null
                ? new XamlHelper(XamlHelper.LoadResourceDictionary(uri))
                : null);
        }

        /// <summary>
        /// Each access creates a new instance.
        /// </summary>
        public static UITemplate Empty => new UITemplate(null);

        public DataTemplate GetDataTemplate(object key) => _xamlHelper?.Value?.GetDataTemplate(key);

        public static UITemplate FromUri(Uri uri) => new UITemplate(uri);

        /// <summary>
        /// The TypeConverter attribute on this getter is what lets XAML convert the attribute
        /// string for the attached property.
        /// </summary>
        [TypeConverter(typeof(UITemplateTypeConverter))]
        public static UITemplate GetLocation(DependencyObject element) =>
            (UITemplate)element.GetValue(LocationProperty);

        public static void SetLocation(DependencyObject element, UITemplate value) =>
            element.SetValue(LocationProperty, value);
    }

    public class UITemplateTypeConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            Type.GetTypeCode(sourceType) == TypeCode.String;

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if(value is string sValue && !string.IsNullOrEmpty(sValue))
            {
                UriTypeConverter uriConverter = new UriTypeConverter();
                Uri uri = uriConverter.ConvertFrom(sValue) as Uri;

                // When the string yields no Uri, the as-cast gives null, and the resulting
                // template behaves like Empty.
                return UITemplate.FromUri(uri);
            }

            return UITemplate.Empty;
        }
    }
}
