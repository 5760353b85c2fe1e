using System;
using System.Reactive.Disposables;
using EvsaLix.Configuration;
using EvsaLix.Extensions;

namespace EvsaLix.UI.Configuration
{
    /// <summary>
    /// Provides the settings for the apps based on the type requested and the
    /// underlying application settings and state subscription implementations.
    /// </summary>
    /// <seealso cref="EvsaLix.Extensions.DisposableBase" />
    /// <seealso cref="IPersisterSelector" />
    public sealed class PersisterSelector : DisposableBase, IPersisterSelector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PersisterSelector"/> class.
        /// </summary>
        /// <param name="appSettings">The application settings.</param>
        /// <param name="stateBroadcaster">The state broadcaster.</param>
        /// <exception cref="ArgumentNullException">
        /// appSettings
        /// or
        /// stateBroadcaster
        /// </exception>
        public PersisterSelector(IAppSettings appSettings, IStateBroadcaster stateBroadcaster)
        {
            //  Validate
            if (ReferenceEquals(appSettings, null))
            {
                throw new ArgumentNullException(nameof(appSettings));
            }

            if (ReferenceEquals(stateBroadcaster, null))
            {
                throw new ArgumentNullException(nameof(stateBroadcaster));
            }

            //  Build
            AppSettings = new AppSettingsSubscription(appSettings, SettingPath.Root);
            // The three state subscriptions share one broadcaster at the root and differ only by
            // their name.
            Setup = new StateSubscription(
                stateBroadcaster, 
                SettingPath.Root,
                "Setup");
            Data = new StateSubscription(
                stateBroadcaster,
                SettingPath.Root,
                "Data");
            DataSource = new StateSubscription(
                stateBroadcaster,
                SettingPath.Root,
                "DataSource");

            IsLoadingChange = stateBroadcaster.LoadingChange;

            // IsLoading only reflects values pushed after construction; until the first one
            // arrives it stays false. The subscription ends when the selector is disposed.
            IsLoadingChange.Subscribe(isLoading => IsLoading = isLoading).DisposeWith(this);
        }

        /// <inheritdoc/>
        public IDirectState AppSettings { get; }

        /// <inheritdoc/>
        public ISubscribableState Setup { get; }

        /// <inheritdoc/>
        public ISubscribableState Data { get; }

        /// <inheritdoc/>
        public ISubscribableState DataSource { get; }

        /// <inheritdoc/>
        public IObservable<bool> IsLoadingChange { get; }

        /// <inheritdoc/>
        public bool IsLoading { get; private set; }

        /// <inheritdoc/>
        public IFileSystem FileSystem => System.IO.FileSystem.Default;
    }
}
