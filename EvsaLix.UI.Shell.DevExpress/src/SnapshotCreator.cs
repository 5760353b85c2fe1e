/*
 * Renders WPF elements to PNG files under a "snapshots" folder on the user's Desktop.
 * SnapshotWindow saves the whole window. SnapshotAllFields saves each button, text, numeric,
 * toggle and combo field and each menu item that has sub-items, and names every file from
 * GetNameOfDependencyObject plus a kind and state suffix. SnapshotLightbox finds the lightbox
 * content, builds a folder named after it, then saves the lightbox, its fields and the window into
 * that folder. All renders use RENDER_DPI, and because they read live elements they must run on
 * the elements' dispatcher thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EvsaLix.UI.Controls;
using EvsaLix.UI.Editors;
using EvsaLix.UI.UserInput;
using EvsaLix.UI.ViewModels;
using EvsaLix.UI.ViewModels.Backstage;
using EvsaLix.UI.Wizard;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Ribbon;
using Humanizer;

namespace EvsaLix.UI.Shell
{
    public static class SnapshotCreator
    {
        /// <summary>
        /// The window file name is chosen by WindowState, so maximized and normal snapshots do not
        /// overwrite each other.
        /// </summary>
        private const string FULL_WINDOW_MAXIMIZED_FILE_NAME = "full-window-maximized.png";
        private const string FULL_WINDOW_FILE_NAME = "full-window.png";
        private const string SNAPSHOT_DIRECTORY_NAME = "snapshots";
        private const string LIGHTBOX_FILE_NAME = "lightbox.png";
        private const string LIGHTBOX_DIRECTORY = "lightbox";
        /// <summary>
        /// Passed to every RenderActualSize call in this class.
        /// </summary>
        public const int RENDER_DPI = 300;

        #region Methods: Public

        public static Color BackgroundColor
        {
            get
            {
                // Uses the application's "MaterialDesignPaper" resource when it is a
                // SolidColorBrush. If there is no Application or no such brush, it falls back to
                // the light theme background.
                return System.Windows.Application.Current?.TryFindResource( "MaterialDesignPaper" ) is SolidColorBrush solidColor
                    ? solidColor.Color
                    : EvsaLix.UI.Themes.ThemeColors.LightBackgroundColor;
            }
        }

        public static void SnapshotWindow( Window window )
        {
            // Saves into the base snapshots folder with no file name prefix.
            SnapshotWindow( window, GetSnapshotDirectory(), String.Empty );
        }
        #endregion

        #region Methods: Private


        public static String GetNameOfDependencyObject( DependencyObject item )
        {
            // A lightweight bar link control is swapped for the bar item it links to, so the name
            // comes from the item.
            if ( item is LightweightBarItemLinkControl lightweightControl && lightweightControl.Link?.Item != null )
            {
                item = lightweightControl.Link.Item;
            }

            // Names are tried in a fixed order: tooltip, Name, Uid, string content, hint,
            // TextBlock content, then backstage content. The first one found wins.
            if ( ToolTipService.GetToolTip( item ) is string tooltipText && !String.IsNullOrEmpty( tooltipText ) )
            {
                // Each character that is invalid in a file name becomes a split point rejoined
                // with "_", so invalid characters turn into underscores.
                return String.Join( "_", tooltipText.Split( Path.GetInvalidFileNameChars() ) );
            }

            if ( item is FrameworkElement fe && !String.IsNullOrEmpty( fe.Name ) )
            {
                return fe.Name;
            }

            if ( item is FrameworkElement fe2 && !String.IsNullOrEmpty( fe2.Uid ) )
            {
                return fe2.Uid;
            }

            if ( item is ContentControl contentControl && contentControl.Content is String str && !String.IsNullOrEmpty( str ) )
            {
                // Humanizer's Dehumanize joins the upper-cased words into one token with no
                // spaces.
                return str.ToUpperInvariant().Dehumanize();
            }

            // Only null is checked here, so an empty hint gives an empty name.
            if ( item is TextFieldBase tfb && tfb.Hint != null )
            {
                return String.Join( "_", tfb.Hint.Split( Path.GetInvalidFileNameChars() ) );
            }

            if ( item is ContentControl contentControl2 && contentControl2.Content is TextBlock tb && tb.Text != null )
            {
                // TextBlock text is also capped at 50 characters with Humanizer's Truncate.
                return tb.Text.ToUpperInvariant().Dehumanize().Truncate( 50 );
            }

            if ( ( item as BackstageTabItem )?.Content is String namedContent )
            {
                return namedContent.ToUpperInvariant().Dehumanize();
            }

            if ( ( item as BackstageButtonItem )?.Content is String namedContent2 )
            {
                return namedContent2.ToUpperInvariant().Dehumanize();
            }

            // Reached only when a BackstageButtonItem's content is not a string; its view model's
            // Caption is used instead.
            if ( ( ( item as BackstageButtonItem )?.Content as BackstageButtonItemViewModel )?.Caption is string namedContent3 )
            {
                return namedContent3.ToUpperInvariant().Dehumanize();
            }

            // Every element with no usable name gets this same name, so their file names differ
            // only by kind and suffix.
            return "unknown";
        }

        public static String GetSnapshotDirectory( params String[] relativePaths )
        {
            // Path starts at Desktop\snapshots, and each argument adds one folder level. For
            // example, ("lightbox", "Settings") gives Desktop\snapshots\lightbox\Settings.
            String folderPath = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.Desktop ), SNAPSHOT_DIRECTORY_NAME );
            foreach ( String path in relativePaths )
            {
                folderPath = Path.Combine( folderPath, path );
            }
            if ( !Directory.Exists( folderPath ) )
            {
                // Directory.CreateDirectory also creates any missing parent folders.
                Directory.CreateDirectory( folderPath );
            }

            return folderPath;
        }

        public static void SnapshotAllFields( DependencyObject parent, String path )
        {
            IEnumerable<ButtonField> buttonFields = parent.FindChildren<ButtonField>();
            foreach ( ButtonField field in buttonFields )
            {
                // A null render is skipped, so an element that cannot be rendered writes no file.
                BitmapSource renderTargetBitmap = field.RenderActualSize( BackgroundColor, RENDER_DPI );
                if ( renderTargetBitmap == null )
                {
                    continue;
                }

                String name = GetNameOfDependencyObject( field );
                // For example, a field named Save that is disabled is saved as
                // "Save-button-disabled.png".
                renderTargetBitmap.SaveAsPng( Path.Combine( path, $"{name}-button{GetSuffixOfDependencyObject( field )}.png" ) );
            }

            IEnumerable<TextField> textFields = parent.FindChildren<TextField>();
            foreach ( TextField field in textFields )
            {
                BitmapSource renderTargetBitmap = field.RenderActualSize( BackgroundColor, RENDER_DPI );
                if ( renderTargetBitmap == null )
                {
                    continue;
                }

                String name = GetNameOfDependencyObject( field );
                renderTargetBitmap.SaveAsPng( Path.Combine( path, $"{name}-text-field{GetSuffixOfDependencyObject( field )}.png" ) );
            }

            IEnumerable<NumericField> decimalFields = parent.FindChildren<NumericField>();
            foreach ( NumericField field in decimalFields )
            {
                BitmapSource renderTargetBitmap = field.RenderActualSize( BackgroundColor, RENDER_DPI );
                if ( renderTargetBitmap == null )
                {
                    continue;
                }

                String name = GetNameOfDependencyObject( field );
                renderTargetBitmap.SaveAsPng( Path.Combine( path, $"{name}-numeric-field{GetSuffixOfDependencyObject( field )}.png" ) );
            }

            IEnumerable<ToggleField> toggleFields = parent.FindChildren<ToggleField>();
            foreach ( ToggleField field in toggleFields )
            {
                BitmapSource renderTargetBitmap = field.RenderActualSize( BackgroundColor, RENDER_DPI );
                if ( renderTargetBitmap == null )
                {
                    continue;
                }

                String name = GetNameOfDependencyObject( field );
                // Suffixes stack in a fixed order; a toggled, disabled toggle field named Alerts
                // becomes "Alerts-toggle-field-toggled-disabled.png".
                renderTargetBitmap.SaveAsPng( Path.Combine( path, $"{name}-toggle-field{GetSuffixOfDependencyObject( field )}.png" ) );
            }

            IEnumerable<ComboField> comboFields = parent.FindChildren<ComboField>();
            foreach ( ComboField field in comboFields )
            {
                BitmapSource renderTargetBitmap = field.RenderActualSize( BackgroundColor, RENDER_DPI );
                if ( renderTargetBitmap == null )
                {
                    continue;
                }

                String name = GetNameOfDependencyObject( field );
                renderTargetBitmap.SaveAsPng( Path.Combine( path, $"{name}-combo-field{GetSuffixOfDependencyObject( field )}.png" ) );
            }

            // Only menu items that have sub-items are saved.
            var menus = parent.FindChildren<MenuItem>().Where( m => m.Items.Count > 0 );
            foreach ( MenuItem menu in menus )
            {
                BitmapSource renderTargetBitmap = menu.RenderActualSize( BackgroundColor, RENDER_DPI );
                if ( renderTargetBitmap == null )
                {
                    continue;
                }

                String name = GetNameOfDependencyObject( menu );
                renderTargetBitmap.SaveAsPng( Path.Combine( path, $"{name}-menu{GetSuffixOfDependencyObject( menu )}.png" ) );
            }
        }

        public static void SnapshotWindow( Window window, string outputDirectory, string prefix )
        {
            string fileName = String.Empty;
            if ( !String.IsNullOrEmpty( prefix ) )
            {
                fileName += prefix;
            }

            // The prefix goes in front of the base name. For example, prefix "lightbox-X-" on a
            // maximized window gives "lightbox-X-full-window-maximized.png".
            fileName += window.WindowState == WindowState.Maximized
                ? FULL_WINDOW_MAXIMIZED_FILE_NAME
                : FULL_WINDOW_FILE_NAME;

            // This render gets no BackgroundColor, unlike the field and lightbox renders.
            window.RenderActualSize( RENDER_DPI )
                  .SaveAsPng( Path.Combine( outputDirectory, fileName ) );
        }

        /// <summary>
        /// Returns null when the lightbox content is null. Content that is not a ViewModelBase is
        /// named by its dehumanized ToString.
        /// </summary>
        [return: MaybeNull]
        private static string GetLightboxName( ContentLightbox lightbox )
        {
            if ( !( lightbox.Content is ViewModelBase vmb ) )
            {
                return lightbox.Content?.ToString().Dehumanize();
            }

            var name = new StringBuilder();
            if ( vmb is WizardViewModel wizard )
            {
                name.Append( "Wizard" );
                // A wizard is named "Wizard" followed by its current page caption, or "no-caption"
                // when that caption is null.
                name.Append( wizard.CurrentPage.Caption?.Dehumanize() ?? "no-caption" );
            }
            else
            {
                // The view model type name loses "ViewModel" in any letter case; for example,
                // SettingsViewModel becomes "Settings", followed by the dehumanized lightbox
                // caption.
                name.Append( vmb.GetType().Name.CaseInsensitiveReplace( "ViewModel", String.Empty ) );
                name.Append( lightbox.Caption?.ToString().Dehumanize() );
            }

            // The name can only be empty for a type named just "ViewModel" with no caption; that
            // case returns "unknown".
            return name.Length > 0
                ? name.ToString()
                : "unknown";
        }

        private static String GetSuffixOfDependencyObject( DependencyObject item )
        {
            String suffix = String.Empty;

            if ( item is ToggleField toggleField )
            {
                // A null or false IsToggled adds no suffix; only true adds "-toggled".
                if ( toggleField.IsToggled.HasValue )
                {
                    if ( toggleField.IsToggled.Value )
                    {
                        suffix += "-toggled";
                    }
                }
            }

            // "-disabled" is added after "-toggled", so both can appear in one name.
            if ( item is FrameworkElement fe && !fe.IsEnabled )
            {
                suffix += "-disabled";
            }

            return suffix;
        }

        public static void SnapshotLightbox( [NotNull] LightboxControl lightboxControl, [NotNull] Window window )
        {
            // The lightbox content is the ContentPresenter named "PART_Content"; without it,
            // nothing is saved.
            ContentPresenter lightboxPresenter = lightboxControl.FindChildren<ContentPresenter>().FirstOrDefault( child => child.Name == "PART_Content" );

            if ( lightboxPresenter == null )
            {
                return;
            }

            // Stops without output when the presenter's DataContext is not a ContentLightbox.
            if ( !( lightboxPresenter.DataContext is ContentLightbox contentLightbox ) )
            {
                return;
            }

            String lightboxName = GetLightboxName( contentLightbox );
            // Each lightbox gets its own folder, Desktop\snapshots\lightbox\<lightboxName>.
            String absoluteLightboxPath = GetSnapshotDirectory( LIGHTBOX_DIRECTORY, lightboxName );

            lightboxPresenter.RenderActualSize( BackgroundColor, RENDER_DPI )
                             .SaveAsPng( Path.Combine( absoluteLightboxPath, LIGHTBOX_FILE_NAME ) );

            SnapshotAllFields( lightboxPresenter, absoluteLightboxPath );
            // The window snapshot goes into the lightbox folder with a "lightbox-<name>-" prefix,
            // next to lightbox.png and the field images.
            SnapshotWindow( window, absoluteLightboxPath, $"lightbox-{lightboxName}-" );
        }

        #endregion
    }
}
