/*
 * Extension methods that build the shared ribbon pages, categories and backstage tabs by name, and
 * bind ribbon groups and tab items to the state of their content view models. Each Build method
 * checks its arguments, asks the builder for a named element, sets caption, sort order, key tip
 * and colours inside IfCreated, and then runs the caller's callback on the same element builder.
 * The advanced and factory categories and the diagnostics tab go through static lazy holders that
 * are created once under one shared lock and reused by all later calls. The Synchronize and
 * Remember methods add Configure or ConfigureContent callbacks that join observables to setters or
 * triggers.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using EvsaLix.Configuration;
using EvsaLix.Diagnostics;
using EvsaLix.UI.Configuration;
using EvsaLix.UI.Ribbon;
using EvsaLix.UI.ViewModels;
using ReactiveUI;

namespace EvsaLix.UI.Views
{
    /// <summary>
    /// Static helpers shared by views that build the ribbon, so every caller gets the same names,
    /// captions, sort orders and key tips for these shared elements.
    /// </summary>
    public static class SharedRibbonBuilderExtensions
    {
        /// <summary>
        /// One lock guards all three lazy holders below. Creating them is cheap, so one shared lock
        /// is enough.
        /// </summary>
        static readonly object LazyCategoryLock = new object();

        /// <summary>
        /// Created on the first BuildWithAdvancedCategory call with that call's builder, then
        /// reused for the rest of the process, even when a later call passes a different builder.
        /// </summary>
        static LazyAdvancedCategory AdvancedCategory = null;

        /// <summary>
        /// Same pattern as AdvancedCategory: the first builder passed to BuildWithFactoryCategory
        /// creates it, and every later call reuses it.
        /// </summary>
        static LazyFactoryCategory FactoryCategory = null;

        /// <summary>
        /// Created by the first BuildWithDiagnosticsBackstageTab call. Later calls hand only their
        /// callback to it, so the builder they pass is not used once this field is set.
        /// </summary>
        static LazyDiagnosticsBackstageTab DiagnosticsTab = null;

        /// <summary>
        /// Returns the same builder after the tab has been built, so calls can be chained;
        /// tabBuilder runs after the caption setup.
        /// </summary>
        public static async Task<IRibbonUIBuilder> BuildWithAboutBackstageTab(this IRibbonUIBuilder builder, Func<IBackstageGroupedTabItemBuilder, Task> tabBuilder)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (tabBuilder == null) throw new ArgumentNullException(nameof(tabBuilder));

            // The string "About" names the tab item. Its caption comes from the localized
            // resource, so the name and the caption are separate things.
            await builder.BuildBackstageGroupedTabItem("About", async tb =>
            {
                await tb.IfCreated(ctb =>
                    {
                        // Sort order 1100 sits above Options (1000) and Recent (900), which sets
                        // where About appears among these tabs.
                        ctb.WithCaption(EvsaLix.UI.SPResource.About)
                            .WithSortOrder(1100)
                            .WithKeyTip("AB");

                        return Task.CompletedTask;
                    })
                    .ConfigureAwait(false);

                // Runs on every call, after the IfCreated setup, so callers can add content to an
                // existing tab without setting its caption again.
                await tabBuilder(tb).ConfigureAwait(false);
            })
            .ConfigureAwait(false);

            return builder;
        }

        /// <summary>
        /// Returns the IAsyncDisposable task from the lazy category, not the builder, so this
        /// method cannot be chained the way the backstage helpers are.
        /// </summary>
        public static Task<IAsyncDisposable> BuildWithAdvancedCategory(this IRibbonUIBuilder builder, Func<IRibbonCategoryBuilder, Task> categoryBuilder)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (categoryBuilder == null) throw new ArgumentNullException(nameof(categoryBuilder));

            // Lazy initialize the advanced category if necessary.
            lock (LazyCategoryLock)
            {
                // The null check and the assignment sit inside the lock, so two concurrent first
                // calls cannot create two instances.
                if (AdvancedCategory == null) AdvancedCategory = new LazyAdvancedCategory(builder);
            }

            // BuildWith is called outside the lock. Only creating the holder is serialized, not
            // building with it.
            return AdvancedCategory.BuildWith(builder, categoryBuilder);
        }

        /// <summary>
        /// Nests a page named AdvancedDataPage inside the advanced category and returns that
        /// category's disposable task.
        /// </summary>
        public static Task<IAsyncDisposable> BuildWithAdvancedDataPage(this IRibbonUIBuilder builder, Func<IRibbonPageBuilder, Task> pageBuilder)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (pageBuilder == null) throw new ArgumentNullException(nameof(pageBuilder));

            return builder.BuildWithAdvancedCategory(cb =>
                cb.BuildPage("AdvancedDataPage", async pb =>
                {
                    await pb.IfCreated(_ =>
                        {
                            // The IfCreated parameter is ignored and pb is configured directly.
                            // HideIfNoGroupsAreVisible lets the page vanish when the caller adds
                            // no visible groups.
                            pb.WithCaption(EvsaLix.UI.SPResource.Data)
                                .WithSortOrder(10)
                                .WithKeyTip("AD")
                                .Configure(page => page.HideIfNoGroupsAreVisible = true);

                            return Task.CompletedTask;
                        })
                        .ConfigureAwait(false);

                    await pageBuilder(pb).ConfigureAwait(false);
                })
            );
        }

        /// <summary>
        /// Same shape as BuildWithAdvancedDataPage, but the page is named AdvancedDataSourcePage
        /// and gets the Source caption with sort order 1.
        /// </summary>
        public static Task<IAsyncDisposable> BuildWithAdvancedDataSourcePage(this IRibbonUIBuilder builder, Func<IRibbonPageBuilder, Task> pageBuilder)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (pageBuilder == null) throw new ArgumentNullException(nameof(pageBuilder));

            return builder.BuildWithAdvancedCategory(cb =>
                cb.BuildPage("AdvancedDataSourcePage", async pb =>
                {
                    await pb.IfCreated(_ =>
                        {
                            pb.WithCaption(EvsaLix.UI.SPResource.Source)
                                .WithSortOrder(1)
                                .WithKeyTip("AD")
                                .Configure(page => page.HideIfNoGroupsAreVisible = true);

                            return Task.CompletedTask;
                        })
                        .ConfigureAwait(false);

                    await pageBuilder(pb).ConfigureAwait(false);
                })
            );
        }

        /// <summary>
        /// Adds the Views page to the advanced category with sort order 20, key tip "AV", and the
        /// same rule that hides the page when it has no visible groups.
        /// </summary>
        public static Task<IAsyncDisposable> BuildWithAdvancedViewsPage(this IRibbonUIBuilder builder, Func<IRibbonPageBuilder, Task> pageBuilder)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (pageBuilder == null) throw new ArgumentNullException(nameof(pageBuilder));

            return builder.BuildWithAdvancedCategory(cb =>
                cb.BuildPage("AdvancedViewsPage", async pb =>
                {
                    await pb.IfCreated(_ =>
                    {
                        pb.WithCaption(EvsaLix.UI.SPResource.Views)
                            .WithSortOrder(20)
                            .WithKeyTip("AV")
                            .Configure(page => page.HideIfNoGroupsAreVisible = true);

                        return Task.CompletedTask;
                    })
                        .ConfigureAwait(false);

                    await pageBuilder(pb).ConfigureAwait(false);
                })
            );
        }

        /// <summary>
        /// Builds the top-level page named DataPage and returns only a Task, so there is no builder
        /// to chain from.
        /// </summary>
        public static async Task BuildWithDataPage(this IRibbonUIBuilder builder, Func<IRibbonPageBuilder, Task> pageBuildAction)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (pageBuildAction == null) throw new ArgumentNullException(nameof(pageBuildAction));

            await builder.BuildPage(
                "DataPage", async pageBuilder =>
                {
                    await pageBuilder.IfCreated(b =>
                    {
                        // On the main ribbon the pages are ordered Source (1), Data (2) and Views
                        // (3). RememberGroupVisibility ties the visibility of each group on this
                        // page to app settings.
                        b.WithCaption(EvsaLix.UI.SPResource.Data)
                            .WithSortOrder(2)
                            .WithKeyTip("D")
                            .RememberGroupVisibility(builder);

                        return Task.CompletedTask;
                    })
                        .ConfigureAwait(false);

                    // The caller's callback runs after setup and is what fills the page with
                    // groups. Groups it adds later are still visible to the
                    // RememberGroupVisibility hook, which works from page.Groups.
                    await pageBuildAction(pageBuilder).ConfigureAwait(false);
                }).ConfigureAwait(false);
        }

        /// <summary>
        /// Builds a custom category named DataSource with a yellow colour and light foreground
        /// text, then runs the caller's callback on it.
        /// </summary>
        public static async Task<IRibbonUIBuilder> BuildWithDataSourceCategory(this IRibbonUIBuilder builder, Func<IRibbonCategoryBuilder, Task> categoryBuilder)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (categoryBuilder == null) throw new ArgumentNullException(nameof(categoryBuilder));

            await builder.BuildCustomCategory("DataSource", async cb =>
            {
                await cb.IfCreated(ctb =>
                    {
                        // This IfCreated callback returns no Task, unlike the ones in the page
                        // helpers.
                        ctb.WithCaption(EvsaLix.UI.SPResource.DataSource)
                            .WithSortOrder(1000)
                            .WithColor("#FFD600")
                            .WithForeground(EvsaLix.UI.Themes.ThemeColors.LightForegroundColor);
                    })
                    .ConfigureAwait(false);

                await categoryBuilder(cb).ConfigureAwait(false);
            })
            .ConfigureAwait(false);

            return builder;
        }

        /// <summary>
        /// Builds the top-level DataSourcePage with key tip "S". Its group visibility is persisted
        /// the same way as on DataPage and ViewsPage.
        /// </summary>
        public static async Task BuildWithDataSourcePage(this IRibbonUIBuilder builder, Func<IRibbonPageBuilder, Task> pageBuildAction)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (pageBuildAction == null) throw new ArgumentNullException(nameof(pageBuildAction));

            await builder.BuildPage(
                    "DataSourcePage", async pageBuilder =>
                    {
                        await pageBuilder.IfCreated(b =>
                        {
                            b.WithCaption(EvsaLix.UI.SPResource.Source)
                                .WithSortOrder(1)
                                .WithKeyTip("S")
                                .RememberGroupVisibility(builder);

                            return Task.CompletedTask;
                        })
                            .ConfigureAwait(false);

                        await pageBuildAction(pageBuilder).ConfigureAwait(false);
                    })
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Unlike the other backstage helpers, this one goes through a lazy holder and returns its
        /// disposable task instead of the builder.
        /// </summary>
        public static Task<IAsyncDisposable> BuildWithDiagnosticsBackstageTab(this IRibbonUIBuilder builder, Func<IBackstageGroupedTabItemBuilder, Task> tabBuilder)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (tabBuilder == null) throw new ArgumentNullException(nameof(tabBuilder));

            // Lazy initialize the diagnostics tab if necessary.
            lock (LazyCategoryLock)
            {
                // Checked and assigned under the shared lock, so only one diagnostics tab holder
                // is ever created.
                if (DiagnosticsTab == null) DiagnosticsTab = new LazyDiagnosticsBackstageTab(builder);
            }

            return DiagnosticsTab.BuildWith(tabBuilder);
        }

        /// <summary>
        /// Mirrors BuildWithAdvancedCategory, but uses the FactoryCategory holder. Both holders
        /// share the same lock.
        /// </summary>
        public static Task<IAsyncDisposable> BuildWithFactoryCategory(this IRibbonUIBuilder builder, Func<IRibbonCategoryBuilder, Task> categoryBuilder)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (categoryBuilder == null) throw new ArgumentNullException(nameof(categoryBuilder));

            // Lazy initialize the factory category if necessary.
            lock (LazyCategoryLock)
            {
                if (FactoryCategory == null) FactoryCategory = new LazyFactoryCategory(builder);
            }

            return FactoryCategory.BuildWith(builder, categoryBuilder);
        }

        /// <summary>
        /// The only page added to the factory category here. It uses sort order 1 and key tip "FD",
        /// and hides itself when none of its groups are visible.
        /// </summary>
        public static Task<IAsyncDisposable> BuildWithFactoryDataSourcePage(this IRibbonUIBuilder builder, Func<IRibbonPageBuilder, Task> pageBuilder)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (pageBuilder == null) throw new ArgumentNullException(nameof(pageBuilder));

            return builder.BuildWithFactoryCategory(cb =>
                cb.BuildPage("FactoryDataSourcePage", async pb =>
                {
                    await pb.IfCreated(_ =>
                    {
                        pb.WithCaption(EvsaLix.UI.SPResource.Source)
                            .WithSortOrder(1)
                            .WithKeyTip("FD")
                            .Configure(page => page.HideIfNoGroupsAreVisible = true);

                        return Task.CompletedTask;
                    })
                        .ConfigureAwait(false);

                    await pageBuilder(pb).ConfigureAwait(false);
                })
            );
        }

        /// <summary>
        /// Builds the Options backstage tab with sort order 1000 and key tip "O", then returns the
        /// builder for chaining.
        /// </summary>
        public static async Task<IRibbonUIBuilder> BuildWithOptionsBackstageTab(this IRibbonUIBuilder builder, Func<IBackstageGroupedTabItemBuilder, Task> tabBuilder)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (tabBuilder == null) throw new ArgumentNullException(nameof(tabBuilder));

            await builder.BuildBackstageGroupedTabItem("Options", async tb =>
            {
                await tb.IfCreated(ctb =>
                    {
                        ctb.WithCaption(EvsaLix.UI.SPResource.Options)
                            .WithSortOrder(1000)
                            .WithKeyTip("O");
                    })
                    .ConfigureAwait(false);

                await tabBuilder(tb).ConfigureAwait(false);
            })
            .ConfigureAwait(false);

            return builder;
        }

        /// <summary>
        /// Builds the PowerMeter custom category at sort order 2000, after DataSource, with a blue
        /// colour and light foreground.
        /// </summary>
        public static async Task<IRibbonUIBuilder> BuildWithPowerMeterCategory(this IRibbonUIBuilder builder, Func<IRibbonCategoryBuilder, Task> categoryBuilder)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (categoryBuilder == null) throw new ArgumentNullException(nameof(categoryBuilder));

            await builder.BuildCustomCategory("PowerMeter", async cb =>
            {
                await cb.IfCreated(ctb =>
                    {
                        ctb.WithCaption(EvsaLix.UI.SPResource.PowerMeter)
                            .WithSortOrder(2000)
                            .WithColor("#00B0FF") // Light Blue A400
                            .WithForeground(EvsaLix.UI.Themes.ThemeColors.LightForegroundColor);

                        return Task.CompletedTask;
                    })
                    .ConfigureAwait(false);

                await categoryBuilder(cb).ConfigureAwait(false);
            })
            .ConfigureAwait(false);

            return builder;
        }

        /// <summary>
        /// Builds the Recent backstage tab at sort order 900, the lowest of the three grouped tabs
        /// set up here.
        /// </summary>
        public static async Task<IRibbonUIBuilder> BuildWithRecentFilesBackstageTab(this IRibbonUIBuilder builder, Func<IBackstageGroupedTabItemBuilder, Task> tabBuilder)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (tabBuilder == null) throw new ArgumentNullException(nameof(tabBuilder));

            await builder.BuildBackstageGroupedTabItem("Recent", async tb =>
                {
                    await tb.IfCreated(ctb =>
                    {
                        ctb.WithCaption(EvsaLix.UI.SPResource.Recent)
                            .WithSortOrder(900)
                            .WithKeyTip("R");
                    })
                    .ConfigureAwait(false);

                    await tabBuilder(tb).ConfigureAwait(false);
                })
                .ConfigureAwait(false);

            return builder;
        }

        /// <summary>
        /// Same as BuildWithDataPage, but for ViewsPage at sort order 3, and it returns the builder
        /// so calls can be chained.
        /// </summary>
        public static async Task<IRibbonUIBuilder> BuildWithViewsPage(this IRibbonUIBuilder builder, Func<IRibbonPageBuilder, Task> pageBuildAction)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            if (pageBuildAction == null) throw new ArgumentNullException(nameof(pageBuildAction));

            await builder.BuildPage("ViewsPage", async pageBuilder =>
            {
                await pageBuilder.IfCreated(b =>
                    {
                        b.WithCaption(EvsaLix.UI.SPResource.Views)
                            .WithSortOrder(3)
                            .WithKeyTip("V")
                            .RememberGroupVisibility(builder);

                        return Task.CompletedTask;
                    })
                    .ConfigureAwait(false);

                await pageBuildAction(pageBuilder).ConfigureAwait(false);
            })
            .ConfigureAwait(false);

            return builder;
        }

        /// <summary>
        /// Adds a Configure callback, so the binding is set up when the page is configured, not at
        /// the time of this call.
        /// </summary>
        public static IRibbonPageBuilder RememberGroupVisibility(this IRibbonPageBuilder pageBuilder, IRibbonUIBuilder builder)
        {
            pageBuilder.Configure(page =>
            {
                // SubscribeList stores one entry per group, found by group.Name, under the path
                // made from "Ribbon" and page.Name. For example, a group named Export on DataPage
                // keeps its Visible flag under Ribbon and DataPage, keyed by Export. Renaming a
                // page or a group therefore moves it to a different stored entry.
                builder.PersisterSelector.AppSettings
                    .SubscribeList(SettingPath.Create("Ribbon", page.Name), page.Groups, group => group.Name,
                                   (group, config) =>
                                   {
                                       // Binds in both directions: changes to PreferVisible are
                                       // written to the setting, stored values are written back
                                       // through the setter, and the group's current PreferVisible
                                       // is passed as the default.
                                       config.Subscribe("Visible",
                                           group.WhenAnyValue(x => x.PreferVisible),
                                           visible => group.PreferVisible = visible,
                                           group.PreferVisible
                                       );
                                   }
                    )
                    .TryDisposeWith(page as IViewModel);
            });

            return pageBuilder;
        }

        /// <summary>
        /// Makes the group's allow-visibility-preference trigger follow the content view model's
        /// own AllowPreferredVisibility value.
        /// </summary>
        public static IRibbonGroupBuilder<T> SynchronizeAllowedVisibilityPreferenceWithContent<T>(this IRibbonGroupBuilder<T> groupBuilder)
            where T : class, IViewModel, IVisiblePreferenceControllable
        {
            if (groupBuilder == null) throw new ArgumentNullException(nameof(groupBuilder));

            groupBuilder.ConfigureContent(vm =>
            {
                // StartWith sends the current AllowPreferredVisibility first, so the group starts
                // in the content's present state instead of waiting for the first change.
                groupBuilder
                    .TriggerAllowVisibilityPreference(vm.AllowPreferredVisibilityChange
                        .StartWith(vm.AllowPreferredVisibility)
                    );
            });

            return groupBuilder;
        }

        /// <summary>
        /// Makes the ribbon group's enabled state follow its content view model. The current
        /// IsEnabled is emitted first, then each EnableChange value.
        /// </summary>
        public static IRibbonGroupBuilder<T> SynchronizeEnabledWithContent<T>(this IRibbonGroupBuilder<T> groupBuilder)
            where T : class, IViewModel, IEnablable
        {
            if (groupBuilder == null) throw new ArgumentNullException(nameof(groupBuilder));

            groupBuilder.ConfigureContent(vm =>
            {
                groupBuilder
                    .TriggerEnabled(vm.EnableChange
                        .StartWith(vm.IsEnabled)
                    );
            });

            return groupBuilder;
        }

        /// <summary>
        /// Same as the ribbon-group overload, but for view groups. The content's IsEnabled,
        /// followed by its changes, drives TriggerEnabled.
        /// </summary>
        public static IViewGroupBuilder<T> SynchronizeEnabledWithContent<T>(this IViewGroupBuilder<T> groupBuilder)
            where T : class, IViewModel, IEnablable
        {
            if (groupBuilder == null) throw new ArgumentNullException(nameof(groupBuilder));

            groupBuilder.ConfigureContent(vm =>
            {
                groupBuilder
                    .TriggerEnabled(vm.EnableChange
                        .StartWith(vm.IsEnabled)
                    );
            });

            return groupBuilder;
        }

        /// <summary>
        /// Links a tab item's visibility with its content, but only for tab items that implement
        /// IContentTabItem&lt;T&gt;. For any other tab type the callback does nothing.
        /// </summary>
        public static ITabItemBuilder<T> SynchronizeVisibility<T>(this ITabItemBuilder<T> tabBuilder)
            where T : class, IViewModel, IVisibleAware
        {
            if (tabBuilder == null) throw new ArgumentNullException(nameof(tabBuilder));

            tabBuilder.ConfigureTab(vm =>
            {
                if (vm is IContentTabItem<T> contentTabItem)
                {
                    // The tab's visibility trigger is fed by the content's VisibleChange, seeded
                    // with the tab view model's own IsVisible as the first value.
                    tabBuilder.TriggerVisibility(contentTabItem.Content.VisibleChange.StartWith(vm.IsVisible));

                    // The reverse direction: each visibility change of the tab is pushed into
                    // Content.IsVisible, starting with the tab's current value. The subscription
                    // is disposed with the tab view model through TryDisposeWith.
                    contentTabItem.VisibleChange
                        .StartWith(contentTabItem.IsVisible)
                        .Subscribe(v => contentTabItem.Content.IsVisible = v)
                        .TryDisposeWith(vm as IViewModel);
                }
            });

            return tabBuilder;
        }

        /// <summary>
        /// One-way binding from the content to the group: the group's visibility trigger gets the
        /// content's IsVisible and then every VisibleChange.
        /// </summary>
        public static IRibbonGroupBuilder<T> SynchronizeVisibilityWithContent<T>(this IRibbonGroupBuilder<T> groupBuilder)
            where T : class, IViewModel, IVisibleAware
        {
            if (groupBuilder == null) throw new ArgumentNullException(nameof(groupBuilder));

            groupBuilder.ConfigureContent(vm =>
            {
                groupBuilder
                    .TriggerVisibility(vm.VisibleChange
                        .StartWith(vm.IsVisible)
                    );
            });

            return groupBuilder;
        }

        /// <summary>
        /// The view-group version of the method above. It wires vm.VisibleChange, seeded with
        /// vm.IsVisible, into TriggerVisibility inside ConfigureContent.
        /// </summary>
        public static IViewGroupBuilder<T> SynchronizeVisibilityWithContent<T>(this IViewGroupBuilder<T> viewGroupBuilder)
            where T : class, IViewModel, IVisibleAware
        {
            if (viewGroupBuilder == null) throw new ArgumentNullException(nameof(viewGroupBuilder));

            viewGroupBuilder.ConfigureContent(vm =>
            {
                viewGroupBuilder.TriggerVisibility(vm.VisibleChange
                    .StartWith(vm.IsVisible)
                );
            });

            return viewGroupBuilder;
        }
    }
}
