/*
 * Extends the shell loading runner for a ribbon layout. It takes the ribbon host, dock, backstage
 * and ribbon view models from the composition graph and wires how they affect each other while
 * window-content options load. Finally it attaches the three children to the ribbon host. The base
 * runner calls these overrides in a fixed order: components first, then content options, then
 * UpdateContent. The null-forgiving field uses hold only after the first of these steps.
 */
using EvsaLix.Composition;
using EvsaLix.Configuration;
using EvsaLix.UI.Configuration;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.ViewModels.Backstage;
using EvsaLix.UI.ViewModels.Docking;
using EvsaLix.UI.ViewModels.Ribbon;
using ReactiveUI;
using System;
using System.Reactive;
using System.Reactive.Linq;

#nullable enable

namespace EvsaLix.UI.Shell.Composition
{
    public sealed class RibbonUILoadingBackgroundRunner : UILoadingBackgroundRunner
    {
        public RibbonUILoadingBackgroundRunner(CompositionGraph compositionGraph) : base(compositionGraph)
        {
        }

        private BackstageViewModel? _backstageViewModel;
        private DockViewModel? _dockViewModel;
        private RibbonHostViewModel? _ribbonHostViewModel;
        private RibbonViewModel? _ribbonViewModel;

        /// <summary>
        /// Calls base first so Shell, Builder and WindowViewModel are set before the
        /// ribbon-specific lookups.
        /// </summary>
        protected override void GetComponentsFromCompositionGraph(CompositionGraph compositionGraph)
        {
            base.GetComponentsFromCompositionGraph(compositionGraph);

            _ribbonHostViewModel = compositionGraph.GetInstance<RibbonHostViewModel>();
            _dockViewModel = compositionGraph.GetInstance<DockViewModel>();
            _backstageViewModel = compositionGraph.GetInstance<BackstageViewModel>();
            _ribbonViewModel = compositionGraph.GetInstance<RibbonViewModel>();
        }

        protected override void LoadWindowContentOptions()
        {
            base.LoadWindowContentOptions();

            // Persists the dock layout under the Views setting path with key DockLayout, reading
            // it through GetLayout and applying saved values through RestoreLayout, with the
            // subscription tied to the dock view model.
            Builder.PersisterSelector.Setup.Subscribe(SettingPath.Create(new[] { "Views" }), "DockLayout", () => _dockViewModel!.GetLayout(), layout => _dockViewModel!.RestoreLayout(layout), string.Empty)
                .DisposeWith(_dockViewModel!);

            Builder.AddAccelerator(new Views.Accelerator(_dockViewModel!.ResetLayoutCommand, "Ctrl+K", true));

            Shell.Closing += (sender, args) => _backstageViewModel!.IsOpen = false;

            // A non-null lightbox hides quick access items and closes an open backstage; a null
            // lightbox shows them again but leaves the backstage as it is.
            WindowViewModel.WhenAnyValue(x => x.Lightbox)
                .Subscribe(lightbox =>
                {
                    _ribbonViewModel!.HideQuickAccessItems = lightbox != null;
                    if (lightbox != null && _backstageViewModel!.IsOpen) _backstageViewModel.IsOpen = false;
                })
                .DisposeWith(WindowViewModel)
                .DisposeWith(_ribbonHostViewModel!);

            // A change in either source recomputes visibility from both current values, so no
            // lightbox with the backstage open still gives false.
            WindowViewModel.WhenAnyValue(x => x.Lightbox).Select(_ => Unit.Default)
                .Merge(_backstageViewModel!.WhenAnyValue(x => x.IsOpen).Select(_ => Unit.Default))
                .Subscribe(_ => _dockViewModel!.AreFloatingWindowsVisible = WindowViewModel!.Lightbox == null && !_backstageViewModel!.IsOpen)
                .DisposeWith(WindowViewModel)
                .DisposeWith(_ribbonHostViewModel!);
        }

        protected override void UpdateContent()
        {
            base.UpdateContent();

            _ribbonHostViewModel!.Dock = _dockViewModel;
            _dockViewModel!.DisposeWith(_ribbonHostViewModel);

            _ribbonHostViewModel.Backstage = _backstageViewModel ;
            _backstageViewModel!.DisposeWith(_ribbonHostViewModel);

            _ribbonHostViewModel.Ribbon = _ribbonViewModel;
            _ribbonViewModel!.DisposeWith(_ribbonHostViewModel);
        }
    }
}
