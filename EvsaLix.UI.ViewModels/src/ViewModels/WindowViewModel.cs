/*
 * Serves as the main window's view model. It hosts the window content and header items and acts as
 * its own lightbox host through a request dispatcher. Snackbar requests from the shared request
 * hub are accepted only when their Host equals this window's Name. They are cancelled when the
 * window is disposed, headless or has snackbars disabled; otherwise they are queued on a lazily
 * created message queue. Disposal disposes the content first, then the base.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvsaLix.Extensions;
using EvsaLix.UI.Requests;
using EvsaLix.UI.UserInput;
using EvsaLix.UI.Views;
using DynamicData.Binding;
using MaterialDesignThemes.Wpf;

namespace EvsaLix.UI.ViewModels;

public class WindowViewModel : LightboxHostViewModel
{
    private readonly ApplicationArguments _applicationArguments;
    private readonly ObservableCollectionExtended<IWindowHeaderItem> _headerItems;
    private readonly Lazy<SnackbarMessageQueue> _snackbarMessageQueue;
    private ViewModelBase? _content;

    public WindowViewModel(ApplicationArguments applicationArguments) : base("MainInputProvider")
    {
        _applicationArguments = applicationArguments;
        _headerItems = new ObservableCollectionExtended<IWindowHeaderItem>();

        // The queue is created only when first read and is then disposed together with the window.
        _snackbarMessageQueue = new Lazy<SnackbarMessageQueue>(() => new SnackbarMessageQueue().DisposeWith(this));

        // The filter on Host keeps requests addressed to other hosts from reaching this window.
        UIRequestHub.Default.NotifyOf<SnackbarRequest>(r => HandleSnackbarNotification(r),
                                                       r => r.Host == Name);

        new UIRequestDispatcher<LightboxRequest>(this).DisposeWith(this);

        IsSnackbarEnabled = true;
    }

    public ViewModelBase? Content
    {
        get => _content;
        set => UpdateProperty(ref _content, value);
    }

    public IReadOnlyList<IWindowHeaderItem> HeaderItems => _headerItems;
    public SnackbarMessageQueue SnackbarMessageQueue => _snackbarMessageQueue.Value;
    public bool IsSnackbarEnabled { get; set; }

    public void AddHeaderItem(IWindowHeaderItem headerItem)
    {
        // The add goes through UserInterfaceTask.Invoke instead of running on the caller directly,
        // because views read this collection through HeaderItems.
        UserInterfaceTask.Invoke(() => _headerItems.Add(headerItem));
    }

    protected override async ValueTask DisposeAsync(bool disposing)
    {
        // Content is disposed only on explicit disposal, and before base disposal runs.
        if (disposing && _content is not null)
        {
            await _content.DisposeAsync().ConfigureAwait(false);
        }

        await base.DisposeAsync(disposing).ConfigureAwait(false);
    }

    private void HandleSnackbarNotification(SnackbarRequest request)
    {
        // A disposed window cancels the request instead of touching its disposed queue.
        if (IsDisposed)
        {
            request.Cancel();
            return;
        }

        if (_applicationArguments.IsHeadless || !IsSnackbarEnabled)
        {
            request.Cancel();
            return;
        }

        var message = request.SnackbarMessage;

        // A request without a message is neither cancelled nor shown.
        if (message is null)
        {
            return;
        }

        // With action content, the message is queued with its action button; otherwise only the
        // text is queued.
        if (request.SnackbarMessage.ActionContent is not null)
        {
            SnackbarMessageQueue.Enqueue(message.Message, message.ActionContent, message.Action);
        }
        else
        {
            SnackbarMessageQueue.Enqueue(message.Message);
        }
    }
}
