using EvsaLix.UI.Templating;
using System;
using System.Threading.Tasks;

namespace EvsaLix.UI.UserInput
{
    /// <summary>
    /// Defines extension methods for the <see cref="ILightboxLauncher"/>
    /// </summary>
    public static class LightboxLauncherExtensions
    {
        /// <summary>
        /// Launches a lightbox with no restrictions save for asynchronous method invocation on UI thread.
        /// </summary>
        /// <param name="lightboxLauncher">The lightbox launcher.</param>
        /// <param name="configure">The configure (if any).</param>
        /// <param name="complete">The complete (if any).</param>
        /// <param name="priority">The priority of the dialog to indicate it shoudld be allowed to display in parallel with other lightbox items
        /// already in-process.  Note that some clients may treat the priority as an indication that the client can indicate in-process lightboxes 
        /// (this is present if allowed within a UI controlled by the client.  Note that a priority 1 launch (immediate) will bypass those dialogs.</param>
        /// <exception cref="ArgumentNullException"><paramref name="lightboxLauncher"/> is <c>null</c>.</exception>
        public static Task LaunchActionLightbox(this ILightboxLauncher lightboxLauncher, Action<IActionLightbox>? configure = null, Action<IActionLightbox>? complete = null,
            UserInputPriority priority = UserInputPriority.Normal)
        {
            if (lightboxLauncher == null)
                throw new ArgumentNullException(nameof(lightboxLauncher));

            // Both callbacks are optional; a null one becomes a no-op that still returns a
            // completed task, so the launcher always receives two non-null delegates.
            return lightboxLauncher.LaunchActionLightbox(lb =>
            {
                // The configure action runs synchronously inside the launcher's asynchronous
                // callback.
                configure?.Invoke(lb);
                return Task.CompletedTask;
            }, lb =>
            {
                // The complete action is invoked only if supplied; the launcher decides when this
                // callback runs.
                complete?.Invoke(lb);
                return Task.CompletedTask;
            }, priority);
        }

        /// <summary>
        /// Launches a content based <see cref="IContentLightbox{T}"/> with no restrictions save for asynchronous method invocation on UI thread.
        /// </summary>
        /// <typeparam name="TLightbox">The type of the lightbox.</typeparam>
        /// <typeparam name="TContent">The type of the content.</typeparam>
        /// <param name="lightboxLauncher">The lightbox launcher.</param>
        /// <param name="uiTemplate">The UI template used to render the content.</param>
        /// <param name="configure">The configure (if any).</param>
        /// <param name="complete">The complete (if any).</param>
        /// <param name="priority">The priority of the dialog to indicate it shoudld be allowed to display in parallel with other lightbox items
        /// already in-process.  Note that some clients may treat the priority as an indication that the client can indicate in-process lightboxes 
        /// (this is present if allowed within a UI controlled by the client.  Note that a priority 1 launch (immediate) will bypass those dialogs.</param>
        /// <exception cref="ArgumentNullException"><paramref name="lightboxLauncher"/> is <c>null</c>.</exception>
        public static Task LaunchContentLightbox<TLightbox, TContent>(this ILightboxLauncher lightboxLauncher, IDataTemplateProvider uiTemplate, Action<TLightbox, TContent>? configure = null,
            Action<TLightbox, TContent>? complete = null, UserInputPriority priority = UserInputPriority.Normal)
            where TLightbox : IContentLightbox, new()
            where TContent : class, IViewModel
        {
            if (lightboxLauncher == null)
                throw new ArgumentNullException(nameof(lightboxLauncher));

            // The explicit type arguments route to the asynchronous overload; the template is
            // passed on without a null check.
            return lightboxLauncher.LaunchContentLightbox<TLightbox, TContent>(uiTemplate, (lb, c) =>
            {
                // Missing configure or complete actions are replaced by completed tasks rather
                // than passed as null.
                configure?.Invoke(lb, c);
                return Task.CompletedTask;
            }, (lb, c) =>
            {
                complete?.Invoke(lb, c);
                return Task.CompletedTask;
            }, priority);
        }
    }
}
