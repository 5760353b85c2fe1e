/*
 * Extension methods that bind a workspace builder's workspace and its content view model together
 * through reactive subscriptions. Each method registers callbacks with ConfigureWorkspace and
 * returns the same builder so calls can be chained. The settings methods also register callbacks
 * with ConfigureContent, from inside that workspace callback. The Synchronize methods first apply
 * the content's current state to the workspace. They then route later content changes through the
 * matching Trigger method and copy workspace changes back to the content, so state flows both
 * ways. Every subscription is tied to the lifetime of the workspace or content via TryDisposeWith.
 */
using System;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using EvsaLix.Configuration;
using EvsaLix.UI.Configuration;
using EvsaLix.UI.Docking;
using EvsaLix.UI.ViewModels;
using ReactiveUI;

namespace EvsaLix.UI.Views
{
    public static class WorkspaceBuilderExtensions
    {
        /// <summary>
        /// The setting subscription uses the path Views/&lt;workspace name&gt;, so workspaces with
        /// equal names get equal paths. It is created when the workspace callback runs, and only
        /// then is the content callback registered; hookupAction receives the subscription, and its
        /// disposal is bound to the content view model.
        /// </summary>
        public static IWorkspaceBuilder<T> HookupSettings<T>(
            this IWorkspaceBuilder<T> workspaceBuilder,
            Func<SettingPath, ISubscribableState> settingSubscriptionFunc,
            Action<ISubscribableState, T> hookupAction) where T : class, IViewModel, IVisibleAware
        {
            workspaceBuilder.ConfigureWorkspace(w =>
            {
                var subscription = settingSubscriptionFunc(SettingPath.Create("Views", w.Name));
                workspaceBuilder.ConfigureContent(vm =>
                {
                    hookupAction(subscription, vm);
                    subscription.TryDisposeWith(vm);
                });
            });

            return workspaceBuilder;
        }

        public static IWorkspaceBuilder<T> RememberVisibility<T>(
            this IWorkspaceBuilder<T> workspaceBuilder,
            Func<SettingPath, ISubscribableState> settingSubscriptionFunc,
            bool visibleByDefault) where T : class, IViewModel, IVisibleAware
        {
            workspaceBuilder.ConfigureWorkspace(w =>
            {
                var subscription = settingSubscriptionFunc(SettingPath.Create("Views", w.Name));
                workspaceBuilder.ConfigureContent(vm =>
                {
                    // Passes the "Visible" key, the content's IsVisible change stream, a callback
                    // that assigns the value back to IsVisible, and visibleByDefault as the
                    // default.
                    subscription.Subscribe("Visible", vm.WhenAnyValue(x => x.IsVisible), visible =>
                    {
                        vm.IsVisible = visible;
                    }, visibleByDefault);
                    subscription.TryDisposeWith(vm);
                });
            });

            return workspaceBuilder;
        }

        public static IWorkspaceBuilder<T> SynchronizeVisibility<T>(
            this IWorkspaceBuilder<T> workspaceBuilder) where T : class, IViewModel, IVisibleAware
        {
            workspaceBuilder.ConfigureWorkspace(vm =>
            {
                // Brings the workspace into line with the content's current visibility before the
                // change streams below are attached.
                if (vm.Content.IsVisible)
                {
                    vm.Open();
                }
                else
                {
                    vm.Close();
                }

                // TriggerOpen closes on true, so the stream is negated: IsVisible becoming false
                // emits true and closes the workspace, while true emits false and opens it. The
                // next line then copies every IsOpen value back to Content.IsVisible.
                workspaceBuilder.TriggerOpen(vm.Content.WhenAnyValue(x => x.IsVisible).Select(v => !v));
                vm.WhenAnyValue(x => x.IsOpen).Subscribe(v => vm.Content.IsVisible = v).TryDisposeWith(vm as IViewModel);
            });

            return workspaceBuilder;
        }

        public static IWorkspaceBuilder<T> SynchronizeVisibility<T>(
            this IWorkspaceBuilder<T> workspaceBuilder,
            IObservable<bool> visibleChange,
            Func<bool> getIsVisible, Action<bool> setIsVisible) where T : class, IViewModel
        {
            workspaceBuilder.ConfigureWorkspace(vm =>
            {
                // Works like the overload above, but visibility is read, observed and written
                // through the caller's delegates, so T need not implement IVisibleAware.
                // visibleChange must emit true for visible, because it is negated before reaching
                // TriggerOpen.
                if (getIsVisible())
                {
                    vm.Open();
                }
                else
                {
                    vm.Close();
                }

                workspaceBuilder.TriggerOpen(visibleChange.Select(v => !v));
                vm.WhenAnyValue(x => x.IsOpen).Subscribe(setIsVisible).TryDisposeWith(vm as IViewModel);
            });

            return workspaceBuilder;
        }

        public static IWorkspaceBuilder<T> SynchronizeDocked<T>(
            this IWorkspaceBuilder<T> workspaceBuilder) where T : ViewModelBase, IWorkspaceAware
        {
            workspaceBuilder.ConfigureWorkspace(vm =>
            {
                // Only a docked starting state is applied; content that starts undocked leaves the
                // workspace as it is. TriggerDock ignores false, so the content can request
                // docking but not undocking. Every IsDocked value of the workspace, true or false,
                // is still copied to the content.
                if (vm.Content.IsDocked)
                {
                    vm.Dock();
                }

                workspaceBuilder.TriggerDock(vm.Content.WhenAnyValue(x => x.IsDocked));
                vm.WhenAnyValue(x => x.IsDocked).Subscribe(v => vm.Content.IsDocked = v).TryDisposeWith(vm as IViewModel);
            });

            return workspaceBuilder;
        }

        public static IWorkspaceBuilder<T> SynchronizeFloating<T>(
            this IWorkspaceBuilder<T> workspaceBuilder) where T : ViewModelBase, IWorkspaceAware
        {
            workspaceBuilder.ConfigureWorkspace(vm =>
            {
                // Follows the SynchronizeDocked pattern for floating: only a true IsFloating on
                // the content floats the workspace, and each IsFloating value of the workspace is
                // copied back.
                if (vm.Content.IsFloating)
                {
                    vm.Float();
                }

                workspaceBuilder.TriggerFloat(vm.Content.WhenAnyValue(x => x.IsFloating));
                vm.WhenAnyValue(x => x.IsFloating).Subscribe(v => vm.Content.IsFloating = v).TryDisposeWith(vm as IViewModel);
            });

            return workspaceBuilder;
        }

        /// <exception cref="ArgumentNullException"></exception>
        public static IWorkspaceBuilder<T> TriggerOpen<T>(
            this IWorkspaceBuilder<T> workspaceBuilder,
            IObservable<bool> closeObservable) where T : class, IViewModel
        {
            // The stream is checked when TriggerOpen is called, not later when the workspace
            // callback runs.
            if (closeObservable == null)
            {
                throw new ArgumentNullException(nameof(closeObservable));
            }

            workspaceBuilder.ConfigureWorkspace(ws =>
            {
                // True closes the workspace and false opens it; the subscription is disposed with
                // the workspace.
                closeObservable.Subscribe(shouldClose =>
                {
                    if (shouldClose)
                    {
                        ws.Close();
                    }
                    else
                    {
                        ws.Open();
                    }
                }).TryDisposeWith(ws as IViewModel);
            });

            return workspaceBuilder;
        }

        public static IWorkspaceBuilder<T> TriggerDock<T>(
            this IWorkspaceBuilder<T> workspaceBuilder,
            IObservable<bool> dockObservable) where T : class, IViewModel, IWorkspaceAware
        {
            if (dockObservable == null)
            {
                throw new ArgumentNullException(nameof(dockObservable));
            }

            workspaceBuilder.ConfigureWorkspace(ws =>
            {
                dockObservable.Subscribe(shouldDock =>
                {
                    // False is ignored, so this trigger can dock the workspace but never undocks
                    // it.
                    if (shouldDock)
                    {
                        ws.Dock();
                    }
                }).TryDisposeWith(ws as IViewModel);
            });

            return workspaceBuilder;
        }

        public static IWorkspaceBuilder<T> TriggerFloat<T>(
            this IWorkspaceBuilder<T> workspaceBuilder,
            IObservable<bool> floatObservable) where T : class, IViewModel, IWorkspaceAware
        {
            if (floatObservable == null)
            {
                throw new ArgumentNullException(nameof(floatObservable));
            }

            workspaceBuilder.ConfigureWorkspace(ws =>
            {
                floatObservable.Subscribe(shouldFloat =>
                {
                    // False is ignored, so this trigger can float the workspace but never ends
                    // floating.
                    if (shouldFloat)
                    {
                        ws.Float();
                    }
                }).TryDisposeWith(ws as IViewModel);
            });

            return workspaceBuilder;
        }
    }
}
