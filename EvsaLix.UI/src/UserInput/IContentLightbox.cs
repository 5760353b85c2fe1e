using EvsaLix.UI.Templating;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// A lightbox whose body is either plain text or a view model paired with a data template.
    /// </summary>
    public interface IContentLightbox : ILightbox
    {
        object Caption { get; set; }

        /// <summary>
        /// Gets or sets content of the Content Presenter
        /// With this property we can control what is shown in the Content.
        /// </summary>
        object Content { get; }

        object Footer { get; set; }

        IDataTemplateProvider ContentUITemplate { get; }

        void SetContent(string content);

        /// <summary>
        /// The view model and template are given together, so Content and ContentUITemplate stay
        /// consistent.
        /// </summary>
        void SetContent(IViewModel content, IDataTemplateProvider uiTemplate);
    }
}
