/*
 * Drives page-to-page movement of a wizard. Each move deactivates the current page view model and
 * runs the navigation service call through the dispatcher invoker. It then records and activates
 * the resulting page and pushes it to the Navigated stream. Navigating is raised only by
 * NavigateTo, before the old page is deactivated. Disposing the navigator disposes both subjects,
 * clears the navigation history on the dispatcher and deactivates whatever page is current.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using EvsaLix.UI.Templating;
using DevExpress.Mvvm;

namespace EvsaLix.UI.Wizard;

public class WizardNavigator : DisposableBase, IWizardNavigator
{
    private readonly Subject<WizardPageViewModel> _navigatedObservable;
    private readonly Subject<WizardPageViewModel> _navigatingObservable;
    private readonly INavigationService _navigationService;
    private readonly DispatcherInvoker _invoker;

    public WizardNavigator(
        INavigationService navigationService,
        DispatcherInvoker invoker)
    {
        _navigationService = navigationService;
        _invoker = invoker;

        _navigatedObservable = new Subject<WizardPageViewModel>().DisposeWith(this);
        _navigatingObservable = new Subject<WizardPageViewModel>().DisposeWith(this);

        // The navigator itself is passed as state, so the cleanup lambda reaches the service and
        // CurrentPage through x when disposal runs.
        Disposable.Create(this, x =>
            {
                _invoker.Invoke(() => x._navigationService.ClearNavigationHistory());
                x.CurrentPage?.Deactivate();
            })
            .DisposeWith(this);
    }

    /// <summary>
    /// The navigation service is read synchronously on the dispatcher, so the caller blocks until
    /// that thread answers.
    /// </summary>
    public bool CanGoBack
    {
        get { return _invoker.Invoke(() => _navigationService.CanGoBack); }
    }

    public WizardPageViewModel? CurrentPage { get; private set; }
    public IObservable<WizardPageViewModel> Navigated => _navigatedObservable;
    public IObservable<WizardPageViewModel> Navigating => _navigatingObservable;

    public async Task GoBack()
    {
        CurrentPage?.Deactivate();
        // The service's Current may be a WizardPageControl whose DataContext holds the view model,
        // or the view model itself. Anything else yields null, which then becomes CurrentPage and
        // is published to Navigated.
        var vm = await _invoker.InvokeAsync(() =>
        {
            _navigationService.GoBack();
            return _navigationService.Current is WizardPageControl c
                ? c.DataContext as WizardPageViewModel
                : _navigationService.Current as WizardPageViewModel;
        }).ConfigureAwait(false);
        CurrentPage = vm;
        CurrentPage?.Activate();
        _navigatedObservable.OnNext(CurrentPage);
    }

    public async Task NavigateTo(WizardPageViewModel viewModel)
    {
        var vmType = viewModel.GetType();
        _navigatingObservable.OnNext(viewModel);
        CurrentPage?.Deactivate();
        // The view model is the navigation parameter that WizardPageControl.NavigatedTo takes as
        // its DataContext. SaveInHistory decides whether a later GoBack can return to this page.
        await _invoker.InvokeAsync(() =>
            _navigationService.Navigate(
                vmType.Name,
                null,
                viewModel,
                null,
                viewModel.SaveInHistory)).ConfigureAwait(false);
        CurrentPage = viewModel;
        CurrentPage?.Activate();
        _navigatedObservable.OnNext(CurrentPage);
    }

    public async Task Reset()
    {
        // Only the history is cleared: CurrentPage stays set and is not deactivated.
        await _invoker.InvokeAsync(() => _navigationService.ClearNavigationHistory()).ConfigureAwait(false);
    }
}
