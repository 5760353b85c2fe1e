/*
 * Holds a lightbox's body either as plain text or as a view model paired with a data template. A
 * null template marks text content. Caption and Footer fall back to the content until they are
 * set.
 */
using EvsaLix.UI.Templating;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// <seealso cref="EvsaLix.UI.UserInput.IContentLightbox"/>
    /// </summary>
    public class ContentLightbox : Lightbox, IContentLightbox
    {
        public object Content
        {
            get => _content;
            private set => UpdateProperty(ref _content, value);
        }

        public object Caption
        {
            // Example: with no caption set and Content "Save changes?", Caption returns "Save
            // changes?". Setting the caption back to null restores this fallback.
            get => _caption ?? _content;
            set => UpdateProperty(ref _caption, value);
        }

        public object Footer
        {
            get => _footer ?? _content;
            set => UpdateProperty(ref _footer, value);
        }

        public IDataTemplateProvider ContentUITemplate
        {
            get => _contentUITemplate;
            private set => UpdateProperty(ref _contentUITemplate, value);
        }

        /// <summary>
        /// <seealso cref="EvsaLix.UI.UserInput.IContentLightbox.SetContent(string)"/>
        /// </summary>
        public void SetContent(string content)
        {
            Content = content;
            // Clearing the template signals that Content is plain text rather than a view model.
            ContentUITemplate = null;
        }

        /// <summary>
        /// <seealso cref="EvsaLix.UI.UserInput.IContentLightbox.SetContent(IViewModel ,IDataTemplateProvider)"/>
        /// </summary>
        public void SetContent(IViewModel content, IDataTemplateProvider uiTemplate)
        {
            // A view model is accepted only together with a template, and either being null throws
            // before anything is assigned.
            Content = content ?? throw new System.ArgumentNullException(nameof(content));
            ContentUITemplate = uiTemplate ?? throw new System.ArgumentNullException(nameof(uiTemplate));
        }

        private object _caption;
        private object _content;
        private object _footer;
        private IDataTemplateProvider _contentUITemplate;
    }
}
