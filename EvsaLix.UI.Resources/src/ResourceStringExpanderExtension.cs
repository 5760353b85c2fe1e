/*
 * Lets XAML markup turn a literal containing ${Ref:Key} tokens into its expanded text, passing the
 * stored string to the shared default expander whenever WPF requests the value.
 */
using System;
using System.Windows.Markup;

namespace EvsaLix.UI
{
    public class ResourceStringExpanderExtension : MarkupExtension
    {
        public ResourceStringExpanderExtension(string resourceString)
        {
            ResourceString = resourceString;
        }

        public string ResourceString { get; }
        

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Expansion runs on every call and uses the current culture, and the default expander
            // knows only the SP reference, so other tokens stay unchanged.
            return ResourceStringExpander.Default.ExpandResourceString(ResourceString);
        }
    }
}
