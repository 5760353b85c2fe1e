/*
 * Offers four commands that each export a different display through one IDisplayExporter. Each
 * command passes the matching exporter method, as a delegate, to SaveImage, which wraps it in a
 * DisplayExportOptionsViewModel and shows that view model in a lightbox whose Export action runs
 * the options view model's ExportCommand. The actual image creation and file writing happen only
 * when the user triggers that action, not when these commands run.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using EvsaLix.UI.Templates;
using EvsaLix.UI.UserInput;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels
{
    public class DisplayExportViewModel : ViewModelBase
    {
        public DisplayExportViewModel(IDisplayExporter exporter, IUserInputProvider userInputProvider)
        {
            // Each command ignores its Unit input, returns Unit once the lightbox call has
            // finished, and is disposed together with this view model.
            ExportFrameImageCommand =
                ReactiveCommand.CreateFromTask<Unit, Unit>(async _ =>
                {
                    await ExportFrameImage(exporter, userInputProvider).ConfigureAwait(false);
                    return Unit.Default;
                }).DisposeWith(this);
            ExportTwoDimensionalImageCommand =
                ReactiveCommand.CreateFromTask<Unit, Unit>(async _ =>
                {
                    await ExportTwoDimensionalImage(exporter, userInputProvider).ConfigureAwait(false);
                    return Unit.Default;
                }).DisposeWith(this);
            ExportThreeDimensionalImageCommand =
                ReactiveCommand.CreateFromTask<Unit, Unit>(async _ =>
                    {
                        await ExportThreeDimensionalImage(exporter, userInputProvider).ConfigureAwait(false);
                        return Unit.Default;
                    })
                    .DisposeWith(this);
            ExportCausticImageCommand =
                ReactiveCommand.CreateFromTask<Unit, Unit>(async _ =>
                {
                    await ExportCausticImage(exporter, userInputProvider).ConfigureAwait(false);
                    return Unit.Default;
                }).DisposeWith(this);
        }

        public ReactiveCommand<Unit, Unit> ExportTwoDimensionalImageCommand { get; }
        public ReactiveCommand<Unit, Unit> ExportFrameImageCommand { get; }
        public ReactiveCommand<Unit, Unit> ExportThreeDimensionalImageCommand { get; }
        public ReactiveCommand<Unit, Unit> ExportCausticImageCommand { get; }

        private static async Task ExportCausticImage(IDisplayExporter exporter, IUserInputProvider userInputProvider)
        {
            // The method group converts to the Func<DisplayExportOptions, Task<BitmapSource?>>
            // that SaveImage and the options view model expect.
            await SaveImage(exporter.ExportCausticDisplay, userInputProvider).ConfigureAwait(false);
        }

        private static async Task ExportFrameImage(IDisplayExporter exporter, IUserInputProvider userInputProvider)
        {
            await SaveImage(exporter.ExportFrameImage, userInputProvider).ConfigureAwait(false);
        }

        private static async Task ExportThreeDimensionalImage(IDisplayExporter exporter,
            IUserInputProvider userInputProvider)
        {
            await SaveImage(exporter.ExportThreeDimensionalDisplay, userInputProvider).ConfigureAwait(false);
        }

        private static async Task ExportTwoDimensionalImage(IDisplayExporter exporter,
            IUserInputProvider userInputProvider)
        {
            await SaveImage(exporter.ExportTwoDimensionalDisplay, userInputProvider).ConfigureAwait(false);
        }

        private static async Task SaveImage(Func<DisplayExportOptions, Task<BitmapSource?>> imageExporter,
            IUserInputProvider userInputProvider)
        {
            // With await using, the options view model and its commands stay alive until
            // LaunchActionLightbox's task completes, then are disposed asynchronously.
            await using var vm = new DisplayExportOptionsViewModel(userInputProvider, imageExporter);
            // The configuration delegate does no asynchronous work, so it returns an already
            // completed task.
            await userInputProvider.MainDialogHost.LightboxLauncher.LaunchActionLightbox(lb =>
            {
                lb.SetContent(vm, ClientUITemplates.DisplayExport);
                lb.Caption = "Export Display";
                // The lightbox's Export button runs vm.ExportCommand, so its availability follows
                // that command's validation-based can-execute.
                lb.AddAction("Export", vm.ExportCommand);

                return Task.CompletedTask;
            }).ConfigureAwait(false);
        }
    }
}
