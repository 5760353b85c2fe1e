/*
 * Creates a lightbox, lets caller callbacks prepare it, and shows it by sending a LightboxRequest
 * to the configured host. LaunchContentLightbox also fills the lightbox with a view model built by
 * the injected factory. Each Launch method awaits configure before the request is sent and runs
 * complete only after the show task has ended. ShowLightboxAsync blocks a thread-pool thread until
 * the request finishes, and a cancelled request dismisses the lightbox. The host string and
 * factory are fixed at construction and shared by every launch.
 */
using System;
using System.Threading.Tasks;
using EvsaLix.UI.Requests;
using EvsaLix.UI.Templating;
using EvsaLix.UI.Views;

namespace EvsaLix.UI.UserInput
{
    public class LightboxLauncher : ILightboxLauncher
    {
        private readonly string _host;
        private readonly IViewModelFactory _viewModelFactory;

        public LightboxLauncher(string host, IViewModelFactory viewModelFactory)
        {
            if (String.IsNullOrWhiteSpace(host))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(host)); 
            }
            if (viewModelFactory == null)
            {
                throw new ArgumentNullException(nameof(viewModelFactory));
            
            }
            this._host = host;
            this._viewModelFactory = viewModelFactory;
        }

        /// <summary>
        /// T is created with its parameterless constructor and TU comes from the factory; the same
        /// pair is passed to both callbacks, so complete can read the content after the show has
        /// finished.
        /// </summary>
        public async Task LaunchContentLightbox<T, TU>(IDataTemplateProvider uiTemplate, Func<T, TU, Task> configure = null, Func<T, TU, Task> complete = null, UserInputPriority priority = UserInputPriority.UserInteractive)
            where T : IContentLightbox, new() 
            where TU : class, IViewModel
        {
            T lightbox = new T();
            TU content = this._viewModelFactory.BuildViewModel<TU>();
            lightbox.SetContent(content, uiTemplate);
            if (configure != null)
            {
                await configure(lightbox, content).ConfigureAwait(false);
            }
            // ContinueWith with an async lambda yields a nested task; it is unwrapped so this
            // method returns only after complete finishes.
            await this.ShowLightboxAsync(lightbox, priority).ContinueWith(async (_) => {
                // Awaiting the antecedent first rethrows any fault from the show, so complete is
                // skipped when showing failed and the outer task faults instead.
                await _.ConfigureAwait(false);
                if (complete != null)
                {
                    await complete(lightbox, content).ConfigureAwait(false);
                }
            }).Unwrap().ConfigureAwait(false);
        }

        public async Task LaunchLightbox<T>(Func<T, Task> configure = null, Func<T, Task> complete = null, UserInputPriority priority = UserInputPriority.UserInteractive) where T : ILightbox, new()
        {
            T lightbox = new T();
            if (configure != null)
            {
                await configure(lightbox).ConfigureAwait(false);
            }
            await this.ShowLightboxAsync(lightbox, priority).ContinueWith(async (_) => {
                await _.ConfigureAwait(false);
                if (complete != null)
                {
                    await complete(lightbox).ConfigureAwait(false);
                }
            }).Unwrap().ConfigureAwait(false);
        }

        /// <summary>
        /// Unlike the generic launchers, this one runs complete and disposes the lightbox before
        /// awaiting the show task, so both happen even if showing failed; the fault is rethrown
        /// afterwards.
        /// </summary>
        public async Task LaunchActionLightbox(Func<IActionLightbox, Task> configure = null, Func<IActionLightbox, Task> complete = null, UserInputPriority priority = UserInputPriority.UserInteractive)
        {
            var lightbox = new ActionLightbox();
            if (configure != null)
            {
                await configure(lightbox).ConfigureAwait(false);
            }
            await this.ShowLightboxAsync(lightbox, priority).ContinueWith(async (_) => {
                if (complete != null)
                {
                    await complete(lightbox).ConfigureAwait(false);
                }
                await lightbox.DisposeAsync().ConfigureAwait(false);
                await _.ConfigureAwait(false);
            }).Unwrap().ConfigureAwait(false);
        }

        /// <summary>
        /// Task.Run keeps the blocking request.Wait off the caller's thread; the returned task
        /// completes once the host has finished with the request.
        /// </summary>
        public Task ShowLightboxAsync(ILightbox lightbox, UserInputPriority priority = UserInputPriority.UserInteractive)
        {
            return Task.Run(() => {
                var request = new LightboxRequest(lightbox, _host, priority);
                request.Send();
                request.Wait();
                // A cancelled request dismisses the lightbox itself, so later callbacks see it as
                // dismissed rather than still open.
                if (request.IsCancelled)
                {
                    lightbox.Dismiss();
                }
            });
        }
    }
}
