using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using EvsaLix.Configuration;
using EvsaLix.UI.Themes;
using EvsaLix.UI.Views;
using Humanizer;
using ReactiveUI;


namespace EvsaLix.UI.ViewModels;


/// <summary>
/// A ViewModel for a group of theme options.
/// </summary>
public class ThemeOptionsGroupViewModel: ViewModelBase, IVisibleAware
   {
   private readonly OptionListTwoWayProperty<AccentHue> _accentHue;
   private readonly OptionListTwoWayProperty<PaperStyle> _paperStyle;
   private readonly OptionListTwoWayProperty<PrimaryHue> _primaryHue;
   private bool _isVisible;


   /// <summary>
   /// Initializes a new instance of the <see cref="ThemeOptionsGroupViewModel"/> class.
   /// </summary>
   /// <param name="appSettings">The application settings.</param>
   public ThemeOptionsGroupViewModel( IAppSettings appSettings )
      {
      // Reads the stored theme once, so each option list below starts on the saved selection
      // rather than the first enum value.
      ThemeIdentifier settings = appSettings.GetThemeIdentifier();

      // Options are built from every enum value, so adding a member to PrimaryHue, AccentHue or
      // PaperStyle adds a choice here. Display text is the Humanized member name.
      _primaryHue = this.GetPropertyForOptionList(
         x => x.SelectedPrimaryHue,
         Enum.GetValues(typeof(PrimaryHue))
             .Cast<PrimaryHue>()
             .Select(h => new OptionDescriptor<PrimaryHue>(h, h.ToString().Humanize())),
         Observable.Return(settings.PrimaryHue));

      _accentHue = this.GetPropertyForOptionList(
         x => x.SelectedAccentHue,
         Enum.GetValues(typeof(AccentHue))
             .Cast<AccentHue>()
             .Select(h => new OptionDescriptor<AccentHue>(h, h.ToString().Humanize())),
         Observable.Return(settings.AccentHue));

      _paperStyle = this.GetPropertyForOptionList(
         x => x.SelectedPaperStyle,
         Enum.GetValues(typeof(PaperStyle))
             .Cast<PaperStyle>()
             .Select(h => new OptionDescriptor<PaperStyle>(h, h.ToString().Humanize())),
         Observable.Return(settings.PaperStyle));


      // HookSettings runs before HookProperties, so the selections are set from the settings
      // stream before the command's can-execute observable is built on them.
      HookSettings(appSettings);
      HookProperties(appSettings);
      }


   /// <summary>
   /// Gets the available primary hues.
   /// </summary>
   /// <value>The primary hues.</value>
   public IReadOnlyList<OptionDescriptor<PrimaryHue>> PrimaryHues => _primaryHue.Options;


   /// <summary>
   /// Gets or sets the selected primary hue.
   /// </summary>
   /// <value>The selected primary hue.</value>
   public OptionDescriptor<PrimaryHue> SelectedPrimaryHue
      {
      get => _primaryHue.SelectedOption.Value;
      set => _primaryHue.SelectedOption.Value = value;
      }

   /// <summary>
   /// Gets the available Accent hues.
   /// </summary>
   /// <value>The Accent hues.</value>
   public IReadOnlyList<OptionDescriptor<AccentHue>> AccentHues => _accentHue.Options;


   /// <summary>
   /// Gets or sets the selected Accent hue.
   /// </summary>
   /// <value>The selected Accent hue.</value>
   public OptionDescriptor<AccentHue> SelectedAccentHue
      {
      get => _accentHue.SelectedOption.Value;
      set => _accentHue.SelectedOption.Value = value;
      }

   /// <summary>
   /// Gets the available paper styles.
   /// </summary>
   /// <value>The paper styles.</value>
   public IReadOnlyList<OptionDescriptor<PaperStyle>> PaperStyles => _paperStyle.Options;


   /// <summary>
   /// Gets or sets the selected paper style.
   /// </summary>
   /// <value>The selected paper style.</value>
   public OptionDescriptor<PaperStyle> SelectedPaperStyle
      {
      get => _paperStyle.SelectedOption.Value;
      set => _paperStyle.SelectedOption.Value = value;
      }

   /// <summary>
   /// Gets the apply theme command.
   /// </summary>
   /// <value>The apply theme command.</value>
   public ReactiveCommand<Unit, Unit> ApplyThemeCommand { get; private set; }


   /// <summary>
   /// Gets whether this item is visible or not.
   /// </summary>
   /// <value><see langword="true"/> if visible; otherwise <see langword="false"/>.</value>
   public bool IsVisible
      {
      get => _isVisible;
      set => UpdateProperty(ref _isVisible, value);
      }

   /// <summary>
   /// Gets an observable for value changes on <see cref="IVisibleAware.IsVisible"/>.
   /// </summary>
   /// <value>The visible change.</value>
   public IObservable<bool> VisibleChange => this.WhenAnyValue(x => x.IsVisible);


   /// <summary>
   /// Sets the wait cursor, loads and saves the theme, and clears the cursor. All three steps run
   /// through UserInterfaceTask because Mouse.OverrideCursor and theme loading touch the UI thread,
   /// while ConfigureAwait(false) may resume elsewhere.
   /// </summary>
   private async Task ApplyTheme( IAppSettings appSettings )
      {
      try
         {
         await UserInterfaceTask.InvokeAsync(() =>
            {
            Cursor cursor = Cursors.Wait;

            Mouse.OverrideCursor = cursor;

            return cursor;
            }).ConfigureAwait( false );

         // Load and save the theme.
         await UserInterfaceTask.InvokeAsync( () =>
            {
            // Reads the current selections at run time, not at command creation, so the theme
            // applied is whatever is selected when the command executes.
            ThemeLoader.Load( new ThemeIdentifier( SelectedPaperStyle.Option, SelectedPrimaryHue.Option, SelectedAccentHue.Option ) );

            // Saves ThemeLoader.ActiveTheme's identifier rather than the one just built, so the
            // stored value is whatever the loader actually made active.
            appSettings.SaveThemeIdentifier(ThemeLoader.ActiveTheme.Identifier);
            } ).ConfigureAwait( false );
         }
      finally
         {
         // This runs in finally, so the wait cursor is cleared even if loading or saving throws.
         await UserInterfaceTask.InvokeAsync<Cursor>( () =>
            {
            Mouse.OverrideCursor = null;
            return null;
            } ).ConfigureAwait( false );
         }
      }

   private void HookProperties( IAppSettings appSettings )
      {
      // Create an observable that we can use to determine if one of these properties has been changed.
      IObservable<bool> anyChangesObservable = Observable.CombineLatest( this.WhenAnyValue( x => x.SelectedPaperStyle ),
                                                                         this.WhenAnyValue( x => x.SelectedPrimaryHue ),
                                                                         this.WhenAnyValue( x => x.SelectedAccentHue ),
                                                                         ( paperStyle,
                                                                           primaryHue,
                                                                           accentHue ) =>
                                                                             {
                                                                             // Settings are reread on every selection change, so
                                                                             // the comparison is against the last saved theme,
                                                                             // not the one read at construction.
                                                                             ThemeIdentifier settings = appSettings.GetThemeIdentifier();

                                                                             // Return false if the selected theme hasn't changed.
                                                                             return new ThemeIdentifier( paperStyle.Option, primaryHue.Option, accentHue.Option ) != settings;
                                                                             } );

      // Create an ICommand that will apply the theme and save the new settings to the config file.
      ApplyThemeCommand = ReactiveCommand.CreateFromTask( async _ =>
      {
      // The command is enabled only while the selection differs from the saved theme. After
      // saving, it stays enabled until a selection changes again, because the saved value is
      // reread only then.
      await ApplyTheme(appSettings).ConfigureAwait( false );
      }, anyChangesObservable );
      }

   private void HookSettings( IAppSettings appSettings )
      {
      void SelectTheme( ThemeIdentifier themeIdentifier )
         {
         // If the stored value matches no option, it falls back to the first option. This assumes
         // each list is non-empty, which holds while each enum has at least one member.
         SelectedPaperStyle = PaperStyles.FirstOrDefault( p => p.Option == themeIdentifier.PaperStyle ) ?? PaperStyles[0];
         SelectedPrimaryHue = PrimaryHues.FirstOrDefault( p => p.Option == themeIdentifier.PrimaryHue ) ?? PrimaryHues[0];
         SelectedAccentHue = AccentHues.FirstOrDefault( p => p.Option == themeIdentifier.AccentHue ) ?? AccentHues[0];
         }

      // Pushes the selection whenever the stored theme identifier is reported. The active theme's
      // identifier is passed as a default, and may be null before any theme loads.
      var settingsChanged = appSettings.ObserveThemeIdentifier(ThemeLoader.ActiveTheme?.Identifier)
                                       .Subscribe( SelectTheme );
      // The subscription is tied to this view model's lifetime, so it stops when the view model is
      // disposed.
      settingsChanged.DisposeWith( this );

      // Each time the selection becomes visible again, make sure the selection matches what is in
      // appSettings.  This fixes a "go back in history" refresh bug.
      this.WhenAnyValue(x => x.IsVisible)
          .Where( visible => visible )
          .Skip(1) // Skip the first time so visible when this is setup, doesn't heat the radio-button
          .Subscribe( b => SelectTheme( appSettings.GetThemeIdentifier( ThemeLoader.ActiveTheme?.Identifier ) ) )
          .DisposeWith( this );
      }
   }
