/*
 * Collects output path, size and DPI for a display image, validates them, and writes the image
 * produced by a supplied exporter function to a PNG file. SelectFileCommand asks for a save path
 * and stores it in FilePath. ExportCommand can run only while validation reports no errors; it
 * builds a DisplayExportOptions from the current properties, awaits the exporter, and encodes the
 * result to FilePath on a worker task. A null image, or a NotSupportedException or
 * NotImplementedException raised anywhere in the save, is reported through a warning message box
 * instead of propagating.
 */
using System;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using EvsaLix.UI.Templates;
using EvsaLix.UI.UserInput;
using FluentValidation;
using ReactiveUI;

namespace EvsaLix.UI.ViewModels
{
    public class DisplayExportOptionsViewModel : ViewModelBase
    {
        private double _dpi;
        private string _filePath;
        private int _height;
        private bool _useDefaultSize;
        private int _width;

        public DisplayExportOptionsViewModel(IUserInputProvider userInputProvider,
            Func<DisplayExportOptions, Task<BitmapSource?>> exporter)
        {
            // StartWith(HasErrors) gives the command a can-execute value before any validation
            // change fires, and the negation enables it only while HasErrors is false; values are
            // observed on the UI scheduler so bound buttons update there.
            ExportCommand = ReactiveCommand.CreateFromTask(async _ => await Export(userInputProvider, exporter)
                .ConfigureAwait(false), HasErrorsChange
                .StartWith(HasErrors)
                .Select(v => !v)
                .ObserveOnUIScheduler())
                .DisposeWith(this);
            
            // The browser result is assigned to FilePath even when it is null, so cancelling
            // clears any earlier path and the FilePath rule then rejects it.
            SelectFileCommand = ReactiveCommand.CreateFromTask(async _ =>
            {
                var path = await GetExportPath(userInputProvider).ConfigureAwait(false);
                return FilePath = path;
            }).DisposeWith(this);

            this.ValidateInline(v => v.RuleFor(x => x.FilePath)
                .NotNull()
                .NotEmpty()
                .WithMessage("Select an output file."));
            
            // Width, Height and Dpi must be strictly positive; zero or a negative value produces
            // the matching message and keeps export disabled.
            this.ValidateInline(v => v.RuleFor(x => x.Width)
                .GreaterThan(0)
                .WithMessage("Width must be greater than 0."));
                    
            this.ValidateInline(v => v.RuleFor(x => x.Height)
                .GreaterThan(0)
                .WithMessage("Height must be greater than 0."));                
            
            this.ValidateInline(v => v.RuleFor(x => x.Dpi)
                .GreaterThan(0)
                .WithMessage("DPI must be greater than 0."));           

            // These defaults are assigned after the rules are registered; 640 by 480 at 96 DPI
            // satisfies all three size rules.
            Width = 640;
            Height = 480;
            Dpi = 96d;

            // Make sure this is the last thing we call on the VM to initialize validation so the
            // first batch of validations doesn't mark itself as stale.
            ValidateProperty(nameof(FilePath));
        }

        public ReactiveCommand<Unit, Unit> ExportCommand { get; }
        public ReactiveCommand<Unit, string?> SelectFileCommand { get; }

        public string? FilePath
        {
            get => _filePath;
            // Only SelectFileCommand assigns this, through the private setter.
            private set => UpdateProperty(ref _filePath, value);
        }

        /// <summary>
        /// When true, Width and Height are ignored and a null size is passed to the exporter.
        /// </summary>
        public bool UseDefaultSize
        {
            get => _useDefaultSize;
            set => UpdateProperty(ref _useDefaultSize, value);
        }

        public int Width
        {
            get => _width;
            set => UpdateProperty(ref _width, value);
        }

        public int Height
        {
            get => _height;
            set => UpdateProperty(ref _height, value);
        }

        public double Dpi
        {
            get => _dpi;
            set => UpdateProperty(ref _dpi, value);
        }

        private async Task Export(IUserInputProvider userInputProvider,
            Func<DisplayExportOptions, Task<BitmapSource?>> exporter)
        {
            // Options are read when export runs, not when the command is created: UseDefaultSize
            // false with Width 800, Height 600 and Dpi 96 gives Size(800, 600) and 96, while
            // UseDefaultSize true gives a null size with the same Dpi.
            await SaveImage(userInputProvider, () => exporter(new DisplayExportOptions(UseDefaultSize
                ? null
                : new Size(Width, Height), Dpi))).ConfigureAwait(false);
        }

        private static async Task<string?> GetExportPath(IUserInputProvider userInputProvider)
        {
            // The browser is disposed when this method returns, after FileName has been read.
            using var saveBrowser = userInputProvider.NewSaveFileBrowser();
            saveBrowser.Filters.Add(new FileFilter("Display Image", "png"));
            saveBrowser.EnsureValidNames = true;
            saveBrowser.DefaultDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            saveBrowser.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            saveBrowser.PromptToOverwrite = true;
            // Show runs on a thread-pool task; a Cancel result yields null, and any other result
            // yields the chosen FileName.
            var result = await Task.Run(() => saveBrowser.Show()).ConfigureAwait(false);
            return result == FileBrowserResult.Cancel ? null : saveBrowser.FileName;
        }

        private async Task SaveImage(IUserInputProvider userInputProvider,
            Func<Task<BitmapSource?>> imageExporter)
        {
            try
            {
                var image = await imageExporter().ConfigureAwait(false);
                if (image == null)
                {
                    await userInputProvider.MainDialogHost.MessageBox.ShowAsync("An image is currently unavailable.", String.Empty, MessageBoxChoices.OK, MessageBoxIcon.Warning).ConfigureAwait(false);
                    return;
                }

                // WPF freezables can be read from another thread only once frozen, and the
                // encoding below runs on a thread-pool task; an image that cannot be frozen is
                // passed on unfrozen.
                if (!image.IsFrozen && image.CanFreeze)
                {
                    image.Freeze();
                }

                await Task.Run(() =>
                {
                    // FileMode.Create truncates an existing file; the overwrite confirmation was
                    // already handled by the save browser.
                    using var fs = new FileStream(FilePath, FileMode.Create);
                    var encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(image));
                    encoder.Save(fs);
                }).ConfigureAwait(false);
            }
            catch (NotSupportedException)
            {
                // Both exception types get the same message; any other exception propagates to
                // ExportCommand.
                await userInputProvider.MainDialogHost.MessageBox.ShowAsync("Export is not available.", String.Empty, MessageBoxChoices.OK, MessageBoxIcon.Warning).ConfigureAwait(false);
            }
            catch (NotImplementedException)
            {
                await userInputProvider.MainDialogHost.MessageBox.ShowAsync("Export is not available.", String.Empty, MessageBoxChoices.OK, MessageBoxIcon.Warning).ConfigureAwait(false);
            }
        }
    }
}
