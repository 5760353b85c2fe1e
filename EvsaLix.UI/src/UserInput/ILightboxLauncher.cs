/*
 * Launches three kinds of lightbox as tasks. Each launch takes optional async configure and
 * complete callbacks, both null by default, and a priority that defaults to Normal.
 */
using System;
using System.Threading.Tasks;
using EvsaLix.UI.Templating;

namespace EvsaLix.UI.UserInput
{
    public interface ILightboxLauncher
    {
        Task LaunchActionLightbox(
            Func<IActionLightbox, Task> configure = null,
            Func<IActionLightbox, Task> complete = null,
            UserInputPriority priority = UserInputPriority.Normal
        );

        /// <summary>
        /// TContent must be a class implementing IViewModel and is passed to both callbacks along
        /// with the lightbox. The new() constraint requires TLightbox to have a public
        /// parameterless constructor.
        /// </summary>
        Task LaunchContentLightbox<TLightbox, TContent>(
            IDataTemplateProvider uiTemplate,
            Func<TLightbox, TContent, Task> configure = null,
            Func<TLightbox, TContent, Task> complete = null,
            UserInputPriority priority = UserInputPriority.Normal
        )
            where TLightbox : IContentLightbox, new()
            where TContent : class, IViewModel;

        /// <summary>
        /// T needs a public parameterless constructor, as TLightbox does above.
        /// </summary>
        Task LaunchLightbox<T>(
            Func<T, Task> configure = null,
            Func<T, Task> complete = null,
            UserInputPriority priority = UserInputPriority.Normal
        )
            where T : ILightbox, new();
    }
}
