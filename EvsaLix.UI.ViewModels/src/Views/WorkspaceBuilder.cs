/*
 * Fluent builder over a WorkspaceViewModel<T>. Each configuration method changes the wrapped
 * workspace and returns the same builder, so calls can be chained. IsCreator controls both
 * IfCreated callbacks and disposal, so a builder over a workspace it did not create neither reruns
 * setup nor disposes the workspace. The trigger methods subscribe to observables and tie the
 * lifetime of those subscriptions to the workspace through DisposeWith.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using EvsaLix.UI.Docking;
using EvsaLix.UI.Templating;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.ViewModels.Docking;

namespace EvsaLix.UI.Views
{
    internal sealed class WorkspaceBuilder<T> : IAsyncDisposable, IWorkspaceBuilder<T> where T : class, IViewModel
    {
        private readonly WorkspaceViewModel<T> _workspace;

        public WorkspaceBuilder(WorkspaceViewModel<T> workspace, bool created)
        {
            _workspace = workspace ?? throw new ArgumentNullException(nameof(workspace));
            IsCreator = created;
        }

        /// <summary>
        /// Taken from the created constructor argument.
        /// </summary>
        public bool IsCreator { get; }

        /// <summary>
        /// A builder that is not the creator returns an already completed default ValueTask.
        /// </summary>
        public ValueTask DisposeAsync()
        {
            // Only the builder that created the shared workspace disposes it.
            return IsCreator ? _workspace?.DisposeAsync() ?? default(ValueTask) : default(ValueTask);
        }

        public IWorkspaceBuilder<T> ConfigureWorkspace(Action<IWorkspace<T>> workspaceAction)
        {
            if (workspaceAction == null)
            {
                throw new ArgumentNullException(nameof(workspaceAction));
            }

            // The explicit cast gives the action the IWorkspace<T> view of the same workspace
            // instance.
            workspaceAction((IWorkspace<T>)_workspace);

            return this;
        }

        public IWorkspaceBuilder<T> ConfigureContent(Action<T> contentAction)
        {
            if (contentAction == null)
            {
                throw new ArgumentNullException(nameof(contentAction));
            }

            // The action receives the workspace's Content as it is, with no null check on Content.
            contentAction(_workspace.Content);

            return this;
        }

        public IWorkspaceBuilder<T> Show()
        {
            _workspace.Open();

            return this;
        }

        public IWorkspaceBuilder<T> WithCaption(string caption)
        {
            _workspace.Caption = caption;

            return this;
        }

        public IWorkspaceBuilder<T> TriggerEnabled(IObservable<bool> enabledTrigger)
        {
            if (enabledTrigger == null)
            {
                throw new ArgumentNullException(nameof(enabledTrigger));
            }

            // Two filtered subscriptions share the trigger: true values set IsEnabled and false
            // values clear it, so the last value wins; for example, true, false, true leaves the
            // workspace enabled.
            var subscriptions = new CompositeDisposable
            {
                enabledTrigger.Where(v => v).Subscribe(_ =>
                {
                    _workspace.IsEnabled = true;
                }),
                enabledTrigger.Where(v => !v).Subscribe(_ =>
                {
                    _workspace.IsEnabled = false;
                })
            };
            // Disposing the workspace also disposes these subscriptions, so trigger values stop
            // reaching it after disposal.
            subscriptions.DisposeWith(_workspace);

            return this;
        }

        public IWorkspaceBuilder<T> TriggerVisibility(IObservable<bool> visibilityTrigger)
        {
            if (visibilityTrigger == null)
            {
                throw new ArgumentNullException(nameof(visibilityTrigger));
            }

            // Works like TriggerEnabled but drives IsVisible, and its lifetime is bound to the
            // workspace in the same way.
            var subscriptions = new CompositeDisposable
            {
                visibilityTrigger.Where(v => v).Subscribe(_ =>
                {
                    _workspace.IsVisible = true;
                }),
                visibilityTrigger.Where(v => !v).Subscribe(_ =>
                {
                    _workspace.IsVisible = false;
                })
            };
            subscriptions.DisposeWith(_workspace);

            return this;
        }

        public IWorkspaceBuilder<T> WithTemplate(IDataTemplateProvider uiTemplate)
        {
            // The throw is evaluated before the assignment, so a null template leaves the current
            // template unchanged.
            _workspace.UITemplate = uiTemplate ?? throw new ArgumentNullException(nameof(uiTemplate));

            return this;
        }

        public async Task<IWorkspaceBuilder<T>> IfCreated(Func<IWorkspaceBuilder<T>, Task> createdAction)
        {
            // Only the creating builder runs the callback, and it awaits the callback; any other
            // builder returns itself at once.
            if (IsCreator)
            {
                await createdAction(this).ConfigureAwait(false);
            }

            return this;
        }
    }
}
