using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reactive;
using System.Reflection;
using System.Threading.Tasks;
using EvsaLix.Application;
using EvsaLix.Extensions;
using EvsaLix.UI.Client;
using EvsaLix.UI.UserInput;
using DynamicData.Binding;
using ReactiveUI;
using JetBrains.Annotations;

namespace EvsaLix.UI.ViewModels
{
    public class AboutViewModel : ViewModelBase
    {
        private readonly IApplicationInfo _applicationInfo;
        private readonly ObservableCollectionExtended<Attribution> _attributions;
        private readonly IDialogHost _dialogHost;
        private readonly IFileSystem _fileSystem;
        private readonly IProcessExecutor _processExecutor;
        private string _copyright;

        private string _informationalVersion;

        private string _version;

        public AboutViewModel(IApplicationInfo applicationInfo, IDialogHost dialogHost,
            IFileSystem fileSystem, IProcessExecutor processExecutor)
        {
            // The constructor rejects null dependencies before anything else, because the commands
            // and loaders below use these fields without further null checks.
            _applicationInfo = applicationInfo ?? throw new ArgumentNullException(nameof(applicationInfo));
            _dialogHost = dialogHost ?? throw new ArgumentNullException(nameof(dialogHost));
            _fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            _processExecutor = processExecutor ?? throw new ArgumentNullException(nameof(processExecutor));

            Version = applicationInfo.GetFullVersion();
            Copyright = applicationInfo.Copyright;
            // Trim drops the spaces left by empty parts. For example, prerelease "beta" with empty
            // metadata gives "beta " and trims to "beta". When both are empty, the result is ""
            // and InformationalVersion ends up as the bitness text alone.
            var prereleaseAll = $"{applicationInfo.GetPrereleaseVersion()} {applicationInfo.GetMetadata()}".Trim();
            InformationalVersion =
                $"{prereleaseAll} {(Environment.Is64BitProcess ? SPResource._64Bit : SPResource._32Bit)}".Trim();

            // Task.Run moves the synchronous file check and process start off the caller's thread.
            // The token only stops the task if it is already cancelled before starting; it cannot
            // interrupt LoadReadMe once it is running.
            LoadReadMeCommand = ReactiveCommand.CreateFromTask(async token =>
            {
                await Task.Run(LoadReadMe, token).ConfigureAwait(false);
            }).DisposeWith(this);

            LoadManualCommand = ReactiveCommand.CreateFromTask(async token =>
            {
                await Task.Run(LoadManual, token).ConfigureAwait(false);
            }).DisposeWith(this);

            // A null, empty or whitespace link is ignored. Any other string goes to the shell
            // unchanged as the target to open. Unlike the readme and user guide paths, there is no
            // catch here, so a failure from Start leaves the command as an error.
            LoadEmailCommand = ReactiveCommand.Create<string>(emaillink =>
            {
                if (string.IsNullOrWhiteSpace(emaillink))
                {
                    return;
                }

                processExecutor.Start(new ExecutableProcess(emaillink),
                    args =>
                    {
                        args.UseShellExecute = true;
                        args.ShowWindow = true;
                    });
            });

            LoadUrlCommand = ReactiveCommand.Create<Uri>(url =>
            {
                // Interpolating the Uri turns a null argument into an empty string, so null is
                // ignored instead of throwing.
                if (string.IsNullOrWhiteSpace($"{url}"))
                {
                    return;
                }

                processExecutor.Start(new ExecutableProcess($"{url}"),
                    args =>
                    {
                        args.UseShellExecute = true;
                        args.ShowWindow = true;
                    });
            });

            // The order of the entries here is the display order. Each Build call reads four
            // resource keys derived from the given name, so a key whose Url entry cannot be parsed
            // makes this constructor throw.
            _attributions = new ObservableCollectionExtended<Attribution>
            {
                Attribution.Build(Resource.ResourceManager, "FluentValidation"),
                Attribution.Build(Resource.ResourceManager, "GongDragDrop"),
                Attribution.Build(Resource.ResourceManager, "JsonDotNet"),
                Attribution.Build(Resource.ResourceManager, "ReactiveExtensions"),
                Attribution.Build(Resource.ResourceManager, "ReactiveUI"),
                Attribution.Build(Resource.ResourceManager, "Serilog"),
                Attribution.Build(Resource.ResourceManager, "SimpleInjector"),
                Attribution.Build(Resource.ResourceManager, "WindowsApiCodePack"),
            };
        }

        /// <summary>
        /// The two load commands have public setters, so a caller can replace them after
        /// construction; the URL and email commands cannot be replaced.
        /// </summary>
        public ReactiveCommand<Unit, Unit> LoadReadMeCommand { get; set; }

        public ReactiveCommand<Unit, Unit> LoadManualCommand { get; set; }

        public IReadOnlyList<Attribution> Attributions => _attributions;

        public ReactiveCommand<Uri, Unit> LoadUrlCommand { get; }

        public ReactiveCommand<string, Unit> LoadEmailCommand { get; }

        [UsedImplicitly]
        public string Version
        {
            get => _version;
            private set => UpdateProperty(ref _version, value);
        }

        [UsedImplicitly]
        [NotNull]
        public string InformationalVersion
        {
            get => _informationalVersion;
            private set => UpdateProperty(ref _informationalVersion, value);
        }

        [UsedImplicitly]
        public string Copyright
        {
            get => _copyright;
            private set => UpdateProperty(ref _copyright, value);
        }

        private void LoadManual()
        {
            var runDir = GetType().Assembly.GetRunningDirectory();
            // The user guide path for the current culture is resolved against the assembly's
            // running directory. If the LocalPath is rooted, Path.Combine returns it as is and
            // ignores runDir.
            var userGuidePath = Path.Combine((string) runDir, _applicationInfo.UserGuideInfo.CurrentCultureUserGuidePath.LocalPath);
            // Checking for the file first means a missing guide shows the localized failure
            // message instead of an error from the shell.
            if (!_fileSystem.File.Exists(userGuidePath))
            {
                _dialogHost.MessageBox.Show(SPResource.UserGuideLoadFailure);
                return;
            }

            try
            {
                // The returned process object is disposed straight away, so the view model keeps
                // no handle to the opened document.
                _processExecutor.Start(new ExecutableProcess(userGuidePath),
                    args =>
                    {
                        args.UseShellExecute = true;
                        args.ShowWindow = false;
                    }).TryDispose();
            }
            catch (Exception e)
            {
                // Logging is skipped when no Logger is set, but the user still gets the same
                // message as for a missing file.
                Logger?.Error(e, "Failed to load user guide");
                _dialogHost.MessageBox.Show(SPResource.UserGuideLoadFailure);
            }
        }

        private void LoadReadMe()
        {
            // The readme path is used exactly as IApplicationInfo supplies it, without combining
            // it with the running directory as LoadManual does.
            var readmeFile = _applicationInfo.ReadMeInfo;
            if (!_fileSystem.File.Exists(readmeFile))
            {
                _dialogHost.MessageBox.Show(SPResource.ReadMeLoadFailure);
                return;
            }

            try
            {
                _processExecutor.Start(new ExecutableProcess(readmeFile),
                    args =>
                    {
                        args.UseShellExecute = true;
                        args.ShowWindow = false;
                    }).TryDispose();
            }
            catch (Exception e)
            {
                Logger?.Error(e, "Failed to load Read Me");
                _dialogHost.MessageBox.Show(SPResource.ReadMeLoadFailure);
            }
        }
    }
}
